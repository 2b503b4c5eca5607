/*
 * Pairs a client and a server version with a correctness flag and a message. Nothing here computes
 * the flag; it holds whatever the setter receives.
 */
namespace A_OrderTool.Shared.DtoModels
{
    public record RalvirixEasyMigrateVersionDto
    {
        private VersionDto _clientVersion;
        private VersionDto _serverVersion;
        private bool _isVersionCorrect;
        /// <summary>
        /// The initializer keeps Message non-null before any assignment.
        /// </summary>
        private string _message = "";

        public VersionDto ClientVersion { get => _clientVersion; set => _clientVersion = value; }
        public VersionDto ServerVersion { get => _serverVersion; set => _serverVersion = value; }
        public bool IsVersionCorrect { get => _isVersionCorrect; set => _isVersionCorrect = value; }
        public string Message { get => _message; set => _message = value; }
    }
}
