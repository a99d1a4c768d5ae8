// Part of the Unity stand-in's player: the program's start. It builds the scene, runs its first
// frame, and turns each line of standard input into the input of one frame (see README.md).
using System;
using System.Globalization;
using System.Linq;
using AssemblyCSharp;
using UnityEngine;
using UnityEngine.UI;

namespace Player
{
    public static class Program
    {
        const float CentreX = Camera.Width / 2f, CentreY = Camera.Height / 2f;

        public static int Main()
        {
            Scene.Build();
            Host.Frame();
            string line;
            while (Host.quitCode == null && (line = Console.ReadLine()) != null && line.Trim() != "quit")
            {
                try
                {
                    Run(line.Trim());
                }
                catch (Exception e)
                {
                    Console.WriteLine("? " + e.Message);
                }
            }
            return Host.quitCode ?? 0;
        }

        static float F(string s) => float.Parse(s, CultureInfo.InvariantCulture);

        static GameObject Find(string name) =>
            Host.objects.FirstOrDefault(o => o.activeInHierarchy && (o.name == name || o.tag == name))
            ?? throw new ArgumentException("no object " + name);

        /// <summary>Sets the input of one frame, runs the frame, and clears the input again.</summary>
        static void Frame(Action input)
        {
            try
            {
                input?.Invoke();
            }
            catch (Exception e)
            {
                Host.Print(e);
            }
            Host.Frame();
            Input.Clear();
            GUILayout.pressed = null;
        }

        static Touch Finger(float x, float y, float dx, float dy, TouchPhase phase) =>
            new Touch { position = new Vector2(x, y), deltaPosition = new Vector2(dx, dy), phase = phase };

        /// <summary>The object's name after its parents' names, e.g. sukulaisuus0/Text, with line breaks as \n.</summary>
        static string Path(GameObject o) =>
            (o.transform.parent == null ? "" : Path(o.transform.parent.gameObject) + "/") + o.name.Replace("\n", "\\n");

        static void Run(string line)
        {
            if (line == "") return;
            string[] a = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            string rest = line.Substring(a[0].Length).Trim().Trim('"');
            switch (a[0])
            {
                case "frames":
                    for (int i = a.Length > 1 ? int.Parse(a[1]) : 1; i > 0 && Host.quitCode == null; i--) Frame(null);
                    break;
                case "dir":
                    Frame(() => Find("DirDropdown").GetComponent<Dropdown>().value = int.Parse(a[1]));
                    break;
                case "file":
                    Frame(() => Find("FileDropdown").GetComponent<Dropdown>().value = int.Parse(a[1]));
                    break;
                case "start":
                    Frame(Aloita.Start);
                    break;
                case "menu":
                case "settings":
                    Dropdown dropdown = Find(a[0] == "menu" ? "Menu" : "SettingsDropdown").GetComponent<Dropdown>();
                    int index = dropdown.options.FindIndex(o => o.text == rest);
                    if (index < 0) throw new ArgumentException("no option " + rest);
                    Frame(() => dropdown.value = index);
                    break;
                case "click":
                    Vector3 point;
                    if (a.Length == 3) point = new Vector3(F(a[1]), F(a[2]), 0);
                    else
                    {
                        GameObject target = a[1].StartsWith("@")
                            ? Host.objects.First(o => o.GetComponent<Yksilo>()?.ID == a[1]).GetComponentInChildren<Collider>().gameObject
                            : Find(a[1]);
                        point = Camera.main.WorldToScreenPoint(target.transform.position);
                    }
                    Frame(() =>
                    {
                        Input.mousePosition = new Vector3(point.x, point.y, 0);
                        if (Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out RaycastHit hit))
                            Host.Send(hit.collider.gameObject, "OnMouseUpAsButton");
                    });
                    break;
                case "button":
                    GameObject pressed = Find(rest);
                    Frame(() =>
                    {
                        if (pressed.GetComponent<EtsiYksilo>() is EtsiYksilo kinship) kinship.AvaaUusiNaytto();
                        else if (pressed.GetComponent<SukulaisuusLista>() is SukulaisuusLista list) list.OnOff();
                        else
                        {
                            Toggle toggle = pressed.GetComponent<Toggle>();
                            toggle.isOn = !toggle.isOn;
                            if (pressed.GetComponent<ValitseSukuLinja>() is ValitseSukuLinja familyLine) familyLine.OnMouseUpAsButton();
                            else pressed.GetComponent<ValitseKohde>().Fontti_Toggle();
                        }
                    });
                    break;
                case "slide":
                    Frame(() => Find(a[1]).GetComponent<SliderInputField>().slideri.value = F(a[2]));
                    break;
                case "type":
                    SliderInputField channel = Find(a[1]).GetComponent<SliderInputField>();
                    Frame(() =>
                    {
                        channel.INT_IN_OUT.text = string.Join(" ", a.Skip(2));
                        channel.InputChanged();
                    });
                    break;
                case "hex":
                    SliderInputField hex = Find("FFFFFF").GetComponent<SliderInputField>();
                    Frame(() =>
                    {
                        hex.HEX_IN_OUT.text = rest;
                        hex.FFFFFFInputChanged();
                    });
                    break;
                case "gui":
                    Frame(() => GUILayout.pressed = rest);
                    break;
                case "canvas":
                    Canvas canvas = Find(a[1]).GetComponentInParent<Canvas>();
                    Frame(() => canvas.enabled = a[2] == "on");
                    break;
                case "mouse":
                case "drag":
                    Frame(() =>
                    {
                        Input.axes["Mouse X"] = F(a[1]) * 0.1f;
                        Input.axes["Mouse Y"] = F(a[2]) * 0.1f;
                        Input.mousePosition += new Vector3(F(a[1]), F(a[2]), 0);
                        if (a[0] == "drag") Input.mouseButtons.Add(0);
                        if (a.Length > 3 && a[3] == "ctrl") Input.keys.Add(KeyCode.LeftControl);
                    });
                    break;
                case "scroll":
                    Frame(() => Input.axes["Mouse ScrollWheel"] = F(a[1]));
                    break;
                case "pinch":
                    float d = F(a[1]) / 2;
                    Frame(() =>
                    {
                        Input.touches.Add(Finger(CentreX - 100 + d, CentreY, d, 0, TouchPhase.Moved));
                        Input.touches.Add(Finger(CentreX + 100 - d, CentreY, -d, 0, TouchPhase.Moved));
                    });
                    break;
                case "swipe":
                    float dx = F(a[1]), dy = F(a[2]);
                    Frame(() => Input.touches.Add(Finger(CentreX, CentreY, 0, 0, TouchPhase.Began)));
                    Frame(() => Input.touches.Add(Finger(CentreX + dx, CentreY + dy, dx, dy, TouchPhase.Moved)));
                    Frame(() => Input.touches.Add(Finger(CentreX + dx, CentreY + dy, 0, 0, TouchPhase.Ended)));
                    break;
                case "hold":
                    float x = F(a[1]), y = F(a[2]);
                    Frame(() => Input.touches.Add(Finger(x, y, 0, 0, TouchPhase.Began)));
                    Frame(() => Input.touches.Add(Finger(x, y, 0, 0, TouchPhase.Stationary)));
                    Frame(() => Input.touches.Add(Finger(x, y, 0, 0, TouchPhase.Ended)));
                    break;
                case "show":
                    foreach (GameObject o in Host.objects.Where(o => o.activeInHierarchy && (Path(o).Contains(rest) || o.tag.Contains(rest))))
                        Console.WriteLine($"{Path(o)} [{o.tag}] position={o.transform.position} rotation={o.transform.rotation.eulerAngles} scale={o.transform.localScale}" +
                            string.Concat(o.components.Skip(1).Select(c => "; " + c.State())));
                    break;
                case "log":
                    Console.WriteLine(GameObject.FindGameObjectWithTag("Logging").GetComponent<Text>().text);
                    break;
                default:
                    throw new ArgumentException("unknown command " + a[0]);
            }
        }
    }
}
