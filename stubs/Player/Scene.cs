// Part of the Unity stand-in's player: builds in code the scene that Unity would load, with the
// objects that src/ looks up by tag and name and the project's scripts where their code says they
// belong. It adds no behaviour of its own.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Player
{
    public static class Scene
    {
        static GameObject Make(string name, string tag = "Untagged", GameObject parent = null)
        {
            var go = new GameObject(name) { tag = tag };
            go.transform.parentTransform = parent?.transform;
            return go;
        }

        static GameObject MakeRect(string name, string tag, GameObject parent, float width, float height)
        {
            var go = new GameObject(name, typeof(RectTransform)) { tag = tag };
            go.transform.parentTransform = parent.transform;
            ((RectTransform)go.transform).sizeDelta = new Vector2(width, height);
            return go;
        }

        static Dropdown MakeDropdown(GameObject go, params string[] options)
        {
            var dropdown = go.AddComponent<Dropdown>();
            dropdown.AddOptions(new List<string>(options));
            return dropdown;
        }

        public static void Build()
        {
            Host.Reset();

            GameObject camera = Make("Main Camera", "MainCamera");
            camera.AddComponent<Camera>().fieldOfView = 60;
            camera.transform.position = new Vector3(0, 100, 1900);
            camera.transform.rotation = Quaternion.Euler(110, 0, 180);
            camera.AddComponent<KameranOhjaus>();

            Make("Paa").AddComponent<Paa>();

            GameObject fileSel = Make("FileSel", "FileSel");
            fileSel.AddComponent<Canvas>();
            Make("DirDropdown", parent: fileSel).AddComponent<Dropdown>().gameObject.AddComponent<DirOption>();
            Make("FileDropdown", parent: fileSel).AddComponent<Dropdown>().gameObject.AddComponent<FileOption>();

            GameObject log = Make("Log");
            log.AddComponent<Canvas>();
            Make("Logging", "Logging", log).AddComponent<Text>();
            Make("SukuNayttoPois", "SukuNayttoPois");

            GameObject person = Make("HenkiloTiedot", "HenkiloTiedot");
            person.AddComponent<Canvas>().enabled = false;
            GameObject title = Make("OtsikkoTausta", parent: person);
            title.AddComponent<Image>();
            Make("Otsikko", "Otsikko", title).AddComponent<Text>();
            Make("Jasen", "Jasen", person).AddComponent<Text>();

            GameObject kinship = Make("SukulaisuusTausta", "SukulaisuusTausta");
            kinship.AddComponent<Canvas>().enabled = false;
            GameObject button = MakeRect("SukuNappula", "SukuNappula", Make("Sukulaisuudet", "Sukulaisuudet", kinship), 160, 30);
            button.AddComponent<Image>();
            button.AddComponent<TextMesh>();
            button.AddComponent<EtsiYksilo>().naytaYksilo = button.AddComponent<NaytaYksilo>();
            Make("Text", parent: button).AddComponent<Text>();

            GameObject lineCanvas = Make("SukuLinjaTausta", "SukuLinjaTausta");
            lineCanvas.AddComponent<Canvas>();
            GameObject lines = Make("SukuLinjat", "SukuLinjat", lineCanvas);
            lines.AddComponent<Image>();
            GameObject line = MakeRect("SukuLinja", "SukuLinja", lines, 120, 30);
            line.AddComponent<Toggle>();
            line.AddComponent<ValitseSukuLinja>();
            Make("Text", parent: line).AddComponent<Text>();
            Make("Text", parent: Make("NaytaSukuLinjat", "NaytaSukuLinjat", lineCanvas)).AddComponent<Text>();
            Make("SukulaisuusLista", parent: lineCanvas).AddComponent<SukulaisuusLista>();

            Make("InfoTausta", "InfoTausta");

            GameObject settings = Make("SettingsPanel");
            settings.transform.localScale = Vector3.zero;
            Menu menu = MakeDropdown(Make("Menu"), "Menu", "Show connections", "Show all connections", "Orthographic", "Settings", "CLOSE")
                .gameObject.AddComponent<Menu>();
            menu.target = camera.transform;
            menu.settings = settings.transform;
            MakeDropdown(Make("SettingsDropdown", parent: settings), "Settings", "Set color", "Save settings", "Exit settings")
                .gameObject.AddComponent<Settings>().settings = settings.transform;
            GameObject editing = Make("EditointiTausta", "EditointiTausta", settings);
            editing.transform.localScale = Vector3.zero;
            Make("EditointiOtsikko", "EditointiOtsikko", settings).AddComponent<Text>();
            GameObject fontEdit = Make("FontEdit", "FontEdit", editing);
            fontEdit.AddComponent<Toggle>();
            fontEdit.AddComponent<ValitseKohde>();
            InputField hex = Make("Hex", parent: editing).AddComponent<InputField>();
            hex.text = "FFFFFF";
            foreach (string channel in new[] { "RED", "GREEN", "BLUE" })
            {
                GameObject go = Make(channel, channel, editing);
                var field = go.AddComponent<SliderInputField>();
                field.rgbgo = go;
                field.slideri = Make(channel + "Slider", parent: go).AddComponent<Slider>();
                field.slideri.maxValue = 255;
                field.slideri.onValueChanged.AddListener(v => field.SliderMoved());
                field.INT_IN_OUT = Make(channel + "Input", parent: go).AddComponent<InputField>();
                field.HEX_IN_OUT = hex;
            }
            Make("FFFFFF", "FFFFFF", editing).AddComponent<SliderInputField>().HEX_IN_OUT = hex;

            GameObject century = GameObject.CreatePrimitive(PrimitiveType.Cube);
            century.name = century.tag = "Vuosisata";
            century.transform.position = new Vector3(-100, 0, 1900);
            century.transform.localScale = new Vector3(10, 10, 10);
            century.AddComponent<ValitseKohde>().editoitava = new Material("Vuosisata");
            Make("VS", "VS").AddComponent<MeshRenderer>();

            Make("FontinValinta").AddComponent<FontinValinta>();
            Make("ForWare").AddComponent<ForWare>();

            GameObject finger = Make("SormiZoom");
            finger.AddComponent<Camera>();
            SormiZoom zoom = finger.AddComponent<SormiZoom>();
            zoom.target = camera.transform;
            zoom.info = person;
            zoom.ilmoitukset = log;
            Make("MouseLook").AddComponent<MouseLook>();
        }
    }
}
