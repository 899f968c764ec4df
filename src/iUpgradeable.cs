/// <summary>
/// Anything the shop's upgrades improve; value is the upgrade value of the selected skin's level.
/// </summary>
public interface iUpgradeable
{
    void Upgrade(float value);
}
