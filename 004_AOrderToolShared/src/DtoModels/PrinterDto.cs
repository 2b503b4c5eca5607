/*
 * Carries one printer with its login result, order number, selection and saved-config flags and
 * creation time as a mutable record. As a record, two instances compare equal only when every
 * backing field compares equal.
 */
using A_OrderTool.Shared.Models;

namespace A_OrderTool.Shared.DtoModels
{
    public record PrinterDto
    {
        private int _orderNr;
        private bool _isConfigSaved;
        private bool _isSelected;
        private Printer _printer;
        private LoginResult _loginResult;
        /// <summary>
        /// Holds DateTime.MinValue until a value is assigned.
        /// </summary>
        private DateTime _createDate;

        public int OrderNr { get => _orderNr; set => _orderNr = value; }
        public bool IsConfigSaved { get => _isConfigSaved; set => _isConfigSaved = value; }
        public bool IsSelected { get => _isSelected; set => _isSelected = value; }
        public Printer Printer { get => _printer; set => _printer = value; }
        public LoginResult LoginResult { get => _loginResult; set => _loginResult = value; }
        public DateTime CreateDate { get => _createDate; set => _createDate = value; }
    }
}
