/*
 * Wraps one log text as a record; Log stays null until assigned.
 */
namespace A_OrderTool.Shared.DtoModels
{
    public record SerilogDto
    {
        private string _log;

        public string Log { get => _log; set => _log = value; }
    }
}
