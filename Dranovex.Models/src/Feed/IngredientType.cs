/*
 * Classifies feed ingredients; Unknown is 0, so it is the default value.
 */
namespace Dranovex.Models.Feed
{
    public enum IngredientType
    {
        Unknown,
        Additive,
        Forage,
        Grain,
        Liquid,
        Mineral,
        Premix,
        Energy,
        Protein
    }
}
