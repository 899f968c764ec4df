/*
 * Keeps one mesh filter in step with the ScrollingGeneratorThemeMesh whose tierIndex matches this
 * one. It registers itself in Start, stores each mesh it is sent, and puts the stored mesh back on
 * the filter whenever the object is enabled again.
 */
using UnityEngine;

public class ScrollingGeneratorMesh : MonoBehaviour
{
    public int tierIndex;
    public bool changeOnlyOffScreen;

    private MeshFilter meshFilter;
    private Mesh currentMesh;
    private ScrollingGeneratorThemeMesh controller;

    private void Start()
    {
        meshFilter = GetComponent<MeshFilter>();

        ScrollingGeneratorThemeMesh[] themeArray = FindObjectsOfType<ScrollingGeneratorThemeMesh>();

        foreach (ScrollingGeneratorThemeMesh theme in themeArray)
        {
            if (theme.tierIndex == tierIndex)
                controller = theme;
        }

        // Registering hands the controller's current mesh straight back through UpdateMesh.
        controller.AddMesh(this);
    }

    private void OnEnable()
    {
        if(meshFilter != null && currentMesh != null)
            meshFilter.mesh = currentMesh;
    }

    public void UpdateMesh(Mesh mesh)
    {
        currentMesh = mesh;

        // When this is set, a visible renderer keeps its old mesh, and the stored mesh is applied
        // at the next OnEnable.
        if(changeOnlyOffScreen)
        {
            if(!GetComponent<Renderer>().isVisible)
            {
                meshFilter.mesh = mesh;
            }
        }
        else
        {
            meshFilter.mesh = mesh;
        }
    }
}
