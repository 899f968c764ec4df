/*
 * Swaps the mesh shown by every registered ScrollingGeneratorMesh when the theme changes. Mesh
 * components register through AddMesh. Each change counted by PieceSpawned moves the index either
 * to the next mesh, wrapping around, or to a different random one, and UpdateMeshes pushes
 * meshes[currentThemeIndex] to all of them. SwitchToTheme sets the index directly.
 */
using System.Collections.Generic;
using UnityEngine;

public class ScrollingGeneratorThemeMesh : ScrollingGeneratorThemeChange
{
    public int tierIndex;
    [Header("Mesh specific settings")]
    public List<Mesh> meshes;
    public bool randomOrder;

    private int currentThemeIndex;
    private int newPiecesSinceLastMatChange;
    /// <summary>
    /// Created lazily by AddMesh, so it stays null until the first mesh registers, and UpdateMeshes
    /// returns early in that case.
    /// </summary>
    private List<ScrollingGeneratorMesh> meshList;

    public override void Initialise()
    {
        currentThemeIndex = 0;
        newPiecesSinceLastMatChange = 0;

        UpdateMeshes();
    }

    public override void PieceSpawned()
    {
        newPiecesSinceLastMatChange++;

        if(newPiecesSinceLastMatChange == changeThemeAfter)
        {
            int newTheme = currentThemeIndex;

            // If we only want to get the next theme
            if(!randomOrder)
            {
                newTheme++;

                // If we're over the scope, start from the beginning
                if(newTheme >= meshes.Count)
                    newTheme = 0;

                currentThemeIndex = newTheme;
            }
            // If we want to get a random theme each time
            else
            {
                // Make sure we're getting a different theme
                while(newTheme == currentThemeIndex && meshes.Count > 1)
                {
                    newTheme = Random.Range(0, meshes.Count);
                }

                currentThemeIndex = newTheme;
            }

            UpdateMeshes();
        }

        if(newPiecesSinceLastMatChange == resetCounterAfter)
        {
            newPiecesSinceLastMatChange = 0;
        }
    }

    public override void Reset()
    {
        Initialise();
    }

    public override void SwitchToTheme(int index, float time)
    {
        // The index is used against meshes without a range check, so it must be below
        // meshes.Count.
        currentThemeIndex = index;
        UpdateMeshes();
        newPiecesSinceLastMatChange = 0;
    }

    public void AddMesh(ScrollingGeneratorMesh mesh)
    {
        if(meshList == null)
            meshList = new List<ScrollingGeneratorMesh>();

        meshList.Add(mesh);
        mesh.UpdateMesh(meshes[currentThemeIndex]);
    }

    private void UpdateMeshes()
    {
        if(meshList == null)
            return;

        foreach(ScrollingGeneratorMesh meshInstance in meshList)
        {
            meshInstance.UpdateMesh(meshes[currentThemeIndex]);
        }
    }
}
