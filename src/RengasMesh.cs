using UnityEngine;

/// <summary>
/// Class for the construction of an specific 3D mesh ring for linkki -object
/// </summary>
public class RengasMesh : MonoBehaviour
{
  public float radius1 = 1f; //Radius to the center of the cylindrical profil
  public float radius2 = 0.3f;  //Radius of the cylindrical profil
  public int nbRadSeg = 24; //Number of segments
  public int nbSides = 18; //Number of sides for each segment

  /// <summary>
  /// Construction of the mesh.
  /// </summary>
  public void Luo(float sade1, float sade2)
  {
    // Objektin mesh vektori on tyhjennettävä
    Mesh mesh = gameObject.AddComponent<MeshFilter>().mesh;
    mesh.Clear();
    // Radiukset määrätään
    radius1 = sade1;
    radius2 = sade2;
    // Lasketaan renkaalle pisteet verteksit
    Vector3[] vertices = new Vector3[(nbRadSeg + 1) * (nbSides + 1)];
    float _2pi = Mathf.PI * 2f;
    for (int seg = 0; seg <= nbRadSeg; seg++)
    {
      // The last segment reuses angle 0, closing the ring on the same positions as the first.
      int currSeg = seg == nbRadSeg ? 0 : seg;

      float t1 = (float)currSeg / nbRadSeg * _2pi;
      Vector3 r1 = new Vector3(Mathf.Cos(t1) * radius1, 0f, Mathf.Sin(t1) * radius1);

      for (int side = 0; side <= nbSides; side++)
      {
        int currSide = side == nbSides ? 0 : side;

        Vector3 normale = Vector3.Cross(r1, Vector3.up);
        float t2 = (float)currSide / nbSides * _2pi;
        // The small profile circle is rotated around Y to follow the ring angle, so it stays
        // perpendicular to the ring path.
        Vector3 r2 = Quaternion.AngleAxis(-t1 * Mathf.Rad2Deg, Vector3.up) *
            new Vector3(Mathf.Sin(t2) * radius2, Mathf.Cos(t2) * radius2);
        // Verteksi = kehän piste + laskettava pieni kehä
        vertices[side + seg * (nbSides + 1)] = r1 + r2;
      }
    }

    // normal is just the normalized of the vector from the surface to the center of the ring
    Vector3[] normales = new Vector3[vertices.Length];
    for (int seg = 0; seg <= nbRadSeg; seg++)
    {
      int currSeg = seg == nbRadSeg ? 0 : seg;

      float t1 = (float)currSeg / nbRadSeg * _2pi;
      Vector3 r1 = new Vector3(Mathf.Cos(t1) * radius1, 0f, Mathf.Sin(t1) * radius1);

      for (int side = 0; side <= nbSides; side++)
      {
        // Normals point from the ring centre line outward through each vertex, which is correct
        // for a torus.
        normales[side + seg * (nbSides + 1)] = (vertices[side + seg * (nbSides + 1)] - r1).normalized;
      }
    }

    // UVs
    var uvs = new Vector2[vertices.Length];
    for (int seg = 0; seg <= nbRadSeg; seg++)
      for (int side = 0; side <= nbSides; side++)
        uvs[side + seg * (nbSides + 1)] = new Vector2((float)seg / nbRadSeg, (float)side / nbSides);

    // triangles
    int nbFaces = vertices.Length;
    // The buffer is sized at two triangles per vertex, larger than the quads actually emitted;
    // unused entries stay zero.
    int nbTriangles = nbFaces * 2;
    int nbIndexes = nbTriangles * 3;
    int[] triangles = new int[nbIndexes];
    int i = 0;
    for (int seg = 0; seg <= nbRadSeg; seg++)
    {
      for (int side = 0; side <= nbSides - 1; side++)
      {
        int current = side + seg * (nbSides + 1);
        int next = side + ((seg < (nbRadSeg) ? (seg + 1) : 0) * (nbSides + 1));

        // The guard stops writing before the buffer end, so the last quad that would overflow is
        // skipped.
        if (i < (triangles.Length - 6))
        {
          triangles[i++] = current;
          triangles[i++] = next;
          triangles[i++] = next + 1;

          triangles[i++] = current;
          triangles[i++] = next + 1;
          triangles[i++] = current + 1;
        }
      }
    }

    mesh.vertices = vertices;
    mesh.normals = normales;
    mesh.uv = uvs;
    mesh.triangles = triangles;

    mesh.RecalculateBounds();
  }
}
