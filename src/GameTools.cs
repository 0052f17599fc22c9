using UnityEngine;

public static class GameTools
{
    /// <summary>
    /// renderer.materials returns a copy of the array, so the changed array must be assigned back.
    /// index must be within that array.
    /// </summary>
    public static void ChangeMaterial(MeshRenderer renderer, Material material, int index = 0)
    {
        Material[] mats = renderer.materials;
        mats[index] = material;
        renderer.materials = mats;
    }
}
