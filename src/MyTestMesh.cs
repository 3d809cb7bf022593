using UnityEngine;

/// <summary>
/// Builds one triangle at runtime and needs a MeshFilter on the same object.
/// </summary>
public class MyTestMesh : MonoBehaviour 
{
    // Use this for initialization
    void Start() 
    {
        Vector3[] vertices = new Vector3[3];
        vertices[0] = new Vector3(-1, 1, 0);    //top left    [0]
        vertices[1] = new Vector3(1, 1, 0);     //top right   [1]
        vertices[2] = new Vector3(-2, -1, 0);   //bottom left [2]

        Vector2[] uvs = new Vector2[3];
        uvs[0] = new Vector2(0, 1);
        uvs[1] = new Vector2(1, 1);
        uvs[2] = new Vector2(0, 0);

        // Winding order decides which side faces the camera; reversing it culls the triangle from
        // the front.
        int[] triangles = { 0, 1, 2}; //anti clockwise

        Mesh mesh = new Mesh();
        mesh.vertices = vertices;
        mesh.uv = uvs;
        mesh.triangles = triangles;

        this.transform.position = Vector3.zero;
        this.GetComponent<MeshFilter>().mesh = mesh;


    }
    // Update is called once per frame
    void Update() {
    
    }
}//class
