/*
 * Holds a settings id and the selected language string as a mutable record; both keep their
 * defaults until set.
 */
namespace A_OrderTool.Shared.DtoModels
{
    public record SettingsDto
    {
        private int _id;
        private string _selectedLanguage;

        public int Id { get => _id; set => _id = value; }
        public string SelectedLanguage { get => _selectedLanguage; set => _selectedLanguage = value; }
    }
}
