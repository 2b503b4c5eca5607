/*
 * Renders a fixed rounded paper card: an image, a blank line, a centred bold text taken from the
 * general localizer's "BackupText" entry, and another blank line. It takes no parameters and
 * handles no events, so its content changes only with the current culture.
 */
using A_OrderTool.Domain.Services.Interfaces;
using A_OrderTool.Resources;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.Extensions.Localization;
using MudBlazor;

namespace A_OrderTool.Components.RemComponents
{
    public class RestoreOptionBlock : ComponentBase
    {
        #region ---------------------------------------------------- Layout ----------------------------------------------------------------
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Sequence numbers inside the paper fragment continue from 3 instead of restarting;
            // they only need to stay constant per call site.
            builder.OpenComponent<MudPaper>(0);
            builder.AddComponentParameter(1, "Style", "border-radius: 10px");
            builder.AddAttribute(2, "ChildContent", (RenderFragment)(paper =>
            {
                paper.OpenComponent<MudImage>(3);
                // The leading slash makes the image root-relative, unlike the bare names in
                // PrinterDataBlock, which resolve against the page's base address.
                paper.AddComponentParameter(4, "Src", "/Saved-configs-icon.png");
                paper.CloseComponent();
                paper.AddMarkupContent(5, "\r\n    ");

                paper.OpenComponent<MudText>(6);
                paper.AddComponentParameter(7, "Typo", Typo.body2);
                // A line-break-only text acts as a vertical spacer; the same spacer closes the
                // card.
                paper.AddAttribute(8, "ChildContent", (RenderFragment)(content => content.AddMarkupContent(0, "<br>")));
                paper.CloseComponent();
                paper.AddMarkupContent(9, "\r\n    ");

                paper.OpenComponent<MudText>(10);
                paper.AddComponentParameter(11, "Typo", Typo.body2);
                paper.AddComponentParameter(12, "Align", Align.Center);
                paper.AddAttribute(13, "ChildContent", (RenderFragment)(content =>
                {
                    content.OpenElement(0, "strong");
                    // AddContent writes the localized value as encoded text, not markup; a missing
                    // resource key yields the key name itself.
                    content.AddContent(1, Localizer["BackupText"].Value);
                    content.CloseElement();
                }));
                paper.CloseComponent();
                paper.AddMarkupContent(14, "\r\n    ");

                paper.OpenComponent<MudText>(15);
                paper.AddComponentParameter(16, "Typo", Typo.body2);
                paper.AddAttribute(17, "ChildContent", (RenderFragment)(content => content.AddMarkupContent(0, "<br>")));
                paper.CloseComponent();
            }));
            builder.CloseComponent();
        }
        #endregion

        #region ---------------------------------------------------- Injects ----------------------------------------------------------------
        [Inject]  private IStringLocalizer<AOrderToolPrinterConfigData> LocalizerPrinterConfig { get; set; }
        [Inject]  private IStringLocalizer<AOrderToolGeneral> Localizer { get; set; }

        [Inject]  private IRestServices RestApiServices { get; set; }
        #endregion
    }// END OF RestoreOptionBlock
}// EOF  
