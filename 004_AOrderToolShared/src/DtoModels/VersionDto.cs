/*
 * Holds a major, minor and build number; as a record, two instances are equal when all three
 * values match.
 */
namespace A_OrderTool.Shared.DtoModels
{
    public record VersionDto
    {
        private int _major;
        private int _minor;
        private int _build;

        public int Major { get => _major; set => _major = value; }
        public int Minor { get => _minor; set => _minor = value; }
        public int Build { get => _build; set => _build = value; }
    }
}
