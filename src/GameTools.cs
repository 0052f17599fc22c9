using UnityEngine;

public static class GameTools
{
    /// <summary>
    /// renderer.sharedMaterials returns a copy of the array, so the changed array must be assigned
    /// back; unlike renderer.materials, reading it makes no new material copies. index must be
    /// within that array.
    /// </summary>
    public static void ChangeMaterial(MeshRenderer renderer, Material material, int index = 0)
    {
        Material[] mats = renderer.sharedMaterials;
        mats[index] = material;
        renderer.sharedMaterials = mats;
    }
}
