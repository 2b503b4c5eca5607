/*
 * Renders a card summarizing one printer configuration, with an image on the left and three text
 * lines on the right. BuildRenderTree nests MudGrid, MudItem and MudPaper, then hands the
 * right-hand column to RenderDetails, which passes the date line to RenderCreateDate. Serial
 * number, Location and creation date each render as their own MudText. A missing value is replaced
 * by a line break, so the column always keeps three lines.
 */
using A_OrderTool.Domain.Services.Interfaces;
using A_OrderTool.Resources;
using A_OrderTool.Shared.DtoModels;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.Extensions.Localization;
using MudBlazor;

namespace A_OrderTool.Components.RemComponents
{
    public class BackupDataBlock : ComponentBase
    {
        /// <summary>
        /// May be null; RenderDetails then shows blank lines in place of the serial number and the
        /// date.
        /// </summary>
        [Parameter]
        public PrinterConfigDto? Data { get; set; }
        /// <summary>
        /// Although declared non-null, it is still tested for null or empty, and either case
        /// renders a blank line.
        /// </summary>
        [Parameter]
        public string Location { get; set; } = null!;


        [Inject]
        IStringLocalizer<AOrderToolPrinterConfigData> LocalizerPrinterConfig { get; set; } = default!;
        [Inject]
        IStringLocalizer<AOrderToolGeneral> Localizer { get; set; } = default!;

        [Inject]
        IRestServices RestApiServices { get; set; } = default!;

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<MudGrid>(0);
            builder.AddAttribute(1, "ChildContent", (RenderFragment)(grid =>
            {
                grid.OpenComponent<MudItem>(2);
                // Grid widths are out of 12 columns: the card takes 8, and inside it the image
                // gets 5 and the details 7.
                grid.AddComponentParameter(3, "xs", 8);
                grid.AddAttribute(4, "ChildContent", (RenderFragment)(outerItem =>
                {
                    outerItem.OpenComponent<MudPaper>(5);
                    outerItem.AddComponentParameter(6, "Class", "d-flex align-center justify-center pa-3");
                    outerItem.AddComponentParameter(7, "Style", "border-radius: 10px");
                    outerItem.AddAttribute(8, "ChildContent", (RenderFragment)(paper =>
                    {
                        paper.OpenComponent<MudItem>(9);
                        paper.AddComponentParameter(10, "xs", 5);
                        paper.AddComponentParameter(11, "Class", "align-content-center");
                        paper.AddAttribute(12, "ChildContent", (RenderFragment)(imageItem =>
                        {
                            imageItem.OpenComponent<MudImage>(13);
                            imageItem.AddComponentParameter(14, "Src", "Json-blue.svg");
                            imageItem.CloseComponent();
                        }));
                        paper.CloseComponent();
                        paper.AddMarkupContent(15, "\r\n            ");
                        paper.OpenComponent<MudItem>(16);
                        paper.AddComponentParameter(17, "xs", 7);
                        // The method group converts to a RenderFragment; RenderDetails and
                        // RenderCreateDate continue the sequence numbers from 19 upward, so no
                        // number repeats within the component.
                        paper.AddAttribute(18, "ChildContent", (RenderFragment)RenderDetails);
                        paper.CloseComponent();
                    }));
                    outerItem.CloseComponent();
                }));
                grid.CloseComponent();
            }));
            builder.CloseComponent();
        }

        private void RenderDetails(RenderTreeBuilder builder)
        {
            if (!string.IsNullOrEmpty(Data?.SerialNumber))
            {
                builder.OpenComponent<MudText>(19);
                builder.AddComponentParameter(20, "Typo", Typo.body1);
                builder.AddComponentParameter(21, "Align", Align.Left);
                builder.AddAttribute(22, "ChildContent", (RenderFragment)(text =>
                {
                    text.OpenElement(23, "strong");
                    // The null-forgiving operator depends on the check above, which fails whenever
                    // Data is null.
                    text.AddContent(24, Data!.SerialNumber);
                    text.CloseElement();
                }));
                builder.CloseComponent();
            }
            else
            {
                builder.OpenComponent<MudText>(25);
                builder.AddAttribute(26, "ChildContent", (RenderFragment)(text => text.AddMarkupContent(27, "<br>")));
                builder.CloseComponent();
            }

            if (!string.IsNullOrEmpty(Location))
            {
                builder.OpenComponent<MudText>(28);
                builder.AddComponentParameter(29, "Typo", Typo.body1);
                builder.AddComponentParameter(30, "Align", Align.Left);
                builder.AddAttribute(31, "ChildContent", (RenderFragment)(text => text.AddContent(32, Location)));
                builder.CloseComponent();
            }
            else
            {
                builder.OpenComponent<MudText>(33);
                builder.AddAttribute(34, "ChildContent", (RenderFragment)(text => text.AddMarkupContent(35, "<br>")));
                builder.CloseComponent();
            }

            // The expression is null when Data is null and an empty string when CreateDate has no
            // value, so the date line appears only when both exist, which is what
            // RenderCreateDate's use of .Value depends on.
            if (!string.IsNullOrEmpty(Data?.CreateDate.ToString()))
            {
                builder.OpenComponent<MudText>(36);
                builder.AddComponentParameter(37, "Typo", Typo.body2);
                builder.AddComponentParameter(38, "Align", Align.Left);
                builder.AddAttribute(39, "ChildContent", (RenderFragment)RenderCreateDate);
                builder.CloseComponent();
                // Returning here skips the placeholder below, so exactly one third line is
                // emitted.
                return;
            }

            builder.OpenComponent<MudText>(41);
            builder.AddAttribute(42, "ChildContent", (RenderFragment)(text => text.AddMarkupContent(43, "<br>")));
            builder.CloseComponent();
        }

        /// <summary>
        /// Reached only through RenderDetails after it has confirmed that a date is present.
        /// </summary>
        private void RenderCreateDate(RenderTreeBuilder builder)
        {
            // The date and the time of day, in the current culture's short format.
            builder.AddContent(40, Data?.CreateDate.Value.ToString("g"));
        }
    }
}
