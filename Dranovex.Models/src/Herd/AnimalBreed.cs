namespace Dranovex.Models.Herd
{
    /// <summary>
    /// An immutable pair of a breed name and its code.
    /// </summary>
    public class AnimalBreed
    {
        public string Name { get; }
        //Don't use too long names, for example Holsteins is 4 characters long
        public string BreedCode { get; }

        /// <summary>
        /// Neither argument is checked, so either one may be null.
        /// </summary>
        public AnimalBreed(string name, string code)
        {
            Name = name;
            BreedCode = code;
        }
    }
}
