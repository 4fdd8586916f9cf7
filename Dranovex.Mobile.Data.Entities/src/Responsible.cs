/*
 * Holds a responsible person's id and name, with an avatar as both a link and raw bytes.
 */
namespace Dranovex.Mobile.Data.Entities
{
    public class Responsible
    {
        public ulong Id { get; set; }

        public string Name { get; set; }

        public string AvatarUrl { get; set; }

        public byte[] Avatar { get; set; }
    }
}
