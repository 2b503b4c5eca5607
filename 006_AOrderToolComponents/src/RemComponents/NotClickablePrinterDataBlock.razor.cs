/*
 * Blazor component code-behind that takes a printer record from its parent and gets two string
 * localizers and a REST service through dependency injection.
 */
using A_OrderTool.Domain.Services.Interfaces;
using A_OrderTool.Resources;
using A_OrderTool.Shared.DtoModels;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Localization;

namespace A_OrderTool.Components.RemComponents
{
    public partial class NotClickablePrinterDataBlock
    {

        /// <summary>
        /// Stays null unless the parent component passes a value.
        /// </summary>
        [Parameter]
        public PrinterDto Data { get; set; }


        [Inject]
        private IStringLocalizer<AOrderToolPrinterConfigData> LocalizerPrinterConfig { get; set; }

        [Inject]
        private IStringLocalizer<AOrderToolGeneral> Localizer { get; set; }

        [Inject]
        private IRestServices RestApiServices { get; set; }

    }
}
