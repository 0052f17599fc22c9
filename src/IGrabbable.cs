using UnityEngine;

public interface IGrabbable
{
    string GetMessage();
    bool CanUse();
    bool IsHidden();
    void Grab(Player player);
    void Drop(Player player, DropPowerMode mode);
    Rigidbody GetBody();
}
