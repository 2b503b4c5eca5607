/*
 * Record holding a tool version string, the offered language codes and the chosen language.
 */
using A_OrderTool.Domain;

namespace A_OrderTool.Domain.Models
{
    public record Settings
    {
        public string RalvirixCurrentToolVersion { get; set; }
        public string[] SupportedLanguages { get; set; } = ["nl-NL", "en-US"];
        /// <summary>
        /// Starts empty rather than null, and nothing here ties it to SupportedLanguages.
        /// </summary>
        public string SelectedLanguage { get; set; } = string.Empty;
    }
}
