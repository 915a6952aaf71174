/*
 * Purchasable in-app products, identified by these enum values.
 */
namespace Com.Services.InApp
{
    public enum ProductType
    {
        UnlockAllGameLevels,
        ScrewPack1,
        ScrewPack2
    }
}
