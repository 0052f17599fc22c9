/*
 * Swaps one material slot of a MeshRenderer between random flicker materials and returns it to
 * normalMaterial when a run ends.
 */
using UnityEngine;

public class FlickeringMaterial : FlickeringBehaviour
{
    public Material normalMaterial; 
    public Material[] flickerMaterials; 
    public int materialIndex; 
    public MeshRenderer meshRenderer;

    public int generateMaterialCount = 5; 

    private int lastMaterialIndex = -1;

    /// <summary>
    /// No SetOriginal override: the slot is always restored to normalMaterial, not to whatever it
    /// held before.
    /// </summary>
    protected override void RestoreOriginal()
    {
       GameTools.ChangeMaterial(meshRenderer, normalMaterial, materialIndex);
    }

    protected override void Flick()
    {
        // With no flicker materials the slot keeps its current material for that frame.
        if (flickerMaterials.Length == 0)
        {
            return;
        }

        float speed = Random.Range(minSpeed, maxSpeed);
        float t = Mathf.PingPong(Time.time * speed, 1f);
        float intensityFactor = Mathf.Lerp(minIntensity, maxIntensity, t);

        int randomIndex;
        // The retry keeps the same material from being picked twice in a row; with one material it
        // is always picked, and the first pick is free because the last index starts at -1.
        do
        {
            randomIndex = Random.Range(0, flickerMaterials.Length);
        }
        while (flickerMaterials.Length > 1 && randomIndex == lastMaterialIndex);

        lastMaterialIndex = randomIndex;
        GameTools.ChangeMaterial(meshRenderer, flickerMaterials[randomIndex], materialIndex);
    }
}
