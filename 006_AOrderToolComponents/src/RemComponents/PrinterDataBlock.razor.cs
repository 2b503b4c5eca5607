/*
 * Renders one clickable printer card built directly on the render tree. A MudButton wraps a paper
 * holding a grid with four cells: a printer image, three text lines for serial number, model and
 * location, a saved-configuration image and a selection icon. A click toggles Data.IsSelected and
 * copies the result into the shared Printers list by serial number, mutating those objects in
 * place. It then re-renders this card and calls RefreshState on whichever cascading parent page
 * TypePrinter names.
 */
using A_OrderTool.Shared.DtoModels;
using MudBlazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using A_OrderTool.Resources;
using Color = MudBlazor.Color;
using A_OrderTool.Components.Pages.PagesBackup;
using A_OrderTool.Components.Pages.Restore;
using A_OrderTool.Domain.Services.Interfaces;

namespace A_OrderTool.Components.RemComponents
{
    public class PrinterDataBlock : ComponentBase
    {
        #region -------------------------------------------------- Local Parameters -------------------------------------------------
        /// <summary>
        /// Cascaded from an enclosing page; SetSelected calls only the one that matches
        /// TypePrinter.
        /// </summary>
        [CascadingParameter]  public SearchPrintersBackup _parentBackup { get; set; }
        [CascadingParameter]  public SearchPrintersRestore _parentRestore { get; set; }
        /// <summary>
        /// Dereferenced without a null check while rendering and in SetSelected, so it must be set;
        /// only Printer and PrinterInfo are null-guarded.
        /// </summary>
        [Parameter] public PrinterDto Data { get; set; }

        /// <summary>
        /// Entries are matched to Data by serial number, not by reference; foreach in SetSelected
        /// requires a non-null list.
        /// </summary>
        [Parameter] public List<PrinterDto> Printers { get; set; }

        /// <summary>
        /// Compared with "Backup" and "Restore" exactly; any other value skips the parent refresh.
        /// </summary>
        [Parameter] public string TypePrinter { get; set; }
        [Parameter] public bool Disabled { get; set; }

        #endregion

        #region -------------------------------------------------- Layout -------------------------------------------------
        /// <summary>
        /// SVG path markup passed as the MudIcon Icon value when the card is selected.
        /// </summary>
        private const string CheckIcon = "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M9 16.17L4.83 12l-1.42 1.41L9 19 21 7l-1.41-1.41z\"/>";

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Sequence numbers are fixed literals so the diff can match frames between renders;
            // numbering restarts at 0 inside ChildContent lambdas because each fragment is built
            // by the child component's own builder.
            builder.OpenComponent<MudButton>(0);
            builder.AddComponentParameter(1, "Variant", Variant.Text);
            // Passing this as the receiver makes the callback run against this component.
            builder.AddComponentParameter(2, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, SetSelected));
            builder.AddComponentParameter(3, "Class", "mud-width-full");
            builder.AddComponentParameter(4, "Disabled", Disabled);
            builder.AddAttribute(5, "ChildContent", (RenderFragment)(paper =>
            {
                paper.OpenComponent<MudPaper>(6);
                paper.AddComponentParameter(7, "Class", "d-flex align-center justify-center mud-width-full pa-3");
                paper.AddComponentParameter(8, "Style", "border-radius: 10px");
                paper.AddAttribute(9, "ChildContent", (RenderFragment)(grid =>
                {
                    grid.OpenComponent<MudGrid>(10);
                    grid.AddAttribute(11, "ChildContent", (RenderFragment)(items =>
                    {
                        items.OpenComponent<MudItem>(12);
                        // Cell widths 3 + 5 + 2 + 2 add up to the 12-column MudGrid row.
                        items.AddComponentParameter(13, "xs", 3);
                        items.AddComponentParameter(14, "Class", "align-content-center");
                        items.AddAttribute(15, "ChildContent", (RenderFragment)(image =>
                        {
                            image.OpenComponent<MudImage>(0);
                            image.AddComponentParameter(1, "Src", "Printer-blue.svg");
                            image.CloseComponent();
                        }));
                        items.CloseComponent();
                        items.AddMarkupContent(16, "\r\n                ");

                        items.OpenComponent<MudItem>(17);
                        items.AddComponentParameter(18, "xs", 5);
                        items.AddAttribute(19, "ChildContent", (RenderFragment)(info =>
                        {
                            // Each line gets its own outer sequence because AddInfoLine wraps it
                            // in a region; only the serial number is bold.
                            AddInfoLine(info, 0, Data.Printer?.PrinterInfo?.SerialNumber, Typo.body1, true);
                            AddInfoLine(info, 1, Data.Printer?.PrinterInfo?.ModelName, Typo.body1, false);
                            AddInfoLine(info, 2, Data.Printer?.PrinterInfo?.Location, Typo.body2, false);
                        }));
                        items.CloseComponent();
                        items.AddMarkupContent(20, "\r\n                ");

                        items.OpenComponent<MudItem>(21);
                        items.AddComponentParameter(22, "xs", 2);
                        items.AddComponentParameter(23, "Class", "align-content-center");
                        items.AddAttribute(24, "ChildContent", (RenderFragment)(saved =>
                        {
                            // When nothing is saved the cell stays empty but still holds its 2
                            // columns, so the check icon keeps its position.
                            if (Data.IsConfigSaved)
                            {
                                saved.OpenComponent<MudImage>(0);
                                saved.AddComponentParameter(1, "Src", "Downloaded.svg");
                                saved.CloseComponent();
                            }
                        }));
                        items.CloseComponent();
                        items.AddMarkupContent(25, "\r\n                ");

                        items.OpenComponent<MudItem>(26);
                        items.AddComponentParameter(27, "xs", 2);
                        items.AddComponentParameter(28, "Class", "align-content-center");
                        items.AddAttribute(29, "ChildContent", (RenderFragment)(selected =>
                        {
                            if (Data.IsSelected)
                            {
                                selected.OpenComponent<MudIcon>(0);
                                selected.AddComponentParameter(1, "Icon", CheckIcon);
                                selected.AddComponentParameter(2, "Color", Color.Primary);
                                selected.CloseComponent();
                            }
                        }));
                        items.CloseComponent();
                    }));
                    grid.CloseComponent();
                }));
                paper.CloseComponent();
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// The region scopes sequence numbers, so the three calls can reuse 0 to 6 without
        /// clashing. Null or empty text renders a MudText containing only a line break, which keeps
        /// the line's height so the three rows stay aligned. The two branches use separate sequence
        /// ranges (0 to 3 and 4 to 6), so switching between text and blank is diffed as a different
        /// frame.
        /// </summary>
        private static void AddInfoLine(RenderTreeBuilder builder, int sequence, string text, Typo typo, bool strong)
        {
            builder.OpenRegion(sequence);
            if (!string.IsNullOrEmpty(text))
            {
                builder.OpenComponent<MudText>(0);
                builder.AddComponentParameter(1, "Typo", typo);
                builder.AddComponentParameter(2, "Align", Align.Left);
                builder.AddAttribute(3, "ChildContent", (RenderFragment)(content =>
                {
                    if (strong)
                    {
                        content.OpenElement(0, "strong");
                        content.AddContent(1, text);
                        content.CloseElement();
                    }
                    else
                    {
                        // Uses 2 rather than 0 so it cannot be confused with the strong element of
                        // the other branch.
                        content.AddContent(2, text);
                    }
                }));
                builder.CloseComponent();
            }
            else
            {
                builder.OpenComponent<MudText>(4);
                builder.AddComponentParameter(5, "Typo", typo);
                builder.AddAttribute(6, "ChildContent", (RenderFragment)(content => content.AddMarkupContent(0, "<br>")));
                builder.CloseComponent();
            }
            builder.CloseRegion();
        }
        #endregion

        #region -------------------------------------------------- Events -------------------------------------------------
        /// <summary>
        /// Example: Printers holds serials A, B and C, and Data is B, unselected. The click sets B
        /// to true and A and C to false. A second click sets B to false and leaves A and C as they
        /// are. Two null serials compare equal, so entries without printer info all follow a Data
        /// that has none.
        /// </summary>
        private void SetSelected()
        {
            if (Data.IsSelected)
            {
                Data.IsSelected = false;
            }
            else
            {
                Data.IsSelected = true;
            }  

            foreach( var data in Printers)
            {
                if (data.Printer?.PrinterInfo?.SerialNumber == Data.Printer?.PrinterInfo?.SerialNumber)
                {
                    data.IsSelected = Data.IsSelected;
                }
                else if (Data.IsSelected)
                {
                    data.IsSelected = false;
                }
            }
            // This re-renders only this card; the other cards that changed depend on the parent
            // being refreshed next.
            StateHasChanged();

            if (TypePrinter == "Backup")
            {
                _parentBackup.RefreshState();
            }
            else if(TypePrinter == "Restore")
            {
                 _parentRestore.RefreshState();
            }
        }
        #endregion -------------------------------------------------------------------

        #region ---------------------------------------------------- Injects ----------------------------------------------------------------

        [Inject]  private IStringLocalizer<AOrderToolPrinterConfigData> LocalizerPrinterConfig { get; set; }
        [Inject]  private IStringLocalizer<AOrderToolGeneral> Localizer { get; set; }

        [Inject]  private IRestServices RestApiServices { get; set; }
        #endregion

    }
}
