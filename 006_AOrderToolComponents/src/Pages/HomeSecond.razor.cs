/*
 * Renders the page at /homeSecond entirely in code: a header toolbar with the application header,
 * a grid with an image beside localized text, and a footer toolbar with one button. OnInitialized
 * stores an agreement preference and writes a log entry before the first render. BuildRenderTree
 * then hands each section's content to a private render method as a RenderFragment delegate. All
 * visible text comes from the general localizer by key, and the footer button's target depends on
 * AdvancedEnabled.
 */
using A_OrderTool.Components.RemComponents;
using A_OrderTool.Domain.Services.Interfaces;
using A_OrderTool.Resources;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.Extensions.Localization;
using Microsoft.Maui.Storage;
using MudBlazor;

namespace A_OrderTool.Components.Pages
{
    [Route("/homeSecond")]

    public class HomeSecond : ComponentBase
    {
        /// <summary>
        /// Keys are read in this order from the general localizer, and each one yields a line break
        /// followed by one paragraph, so adding a key appends a paragraph at the end.
        /// </summary>
        private static readonly string[] HomeSecondTextKeys =
        {
            "HomeSecondText",
            "HomeSecondText_2",
            "HomeSecondText_3",
            "HomeSecondText_4"
        };

        /// <summary>
        /// Shared fragment that emits raw &lt;br&gt; markup; it can be static because it captures
        /// no instance state.
        /// </summary>
        private static readonly RenderFragment LineBreak = text => text.AddMarkupContent(0, "<br>");

        /// <summary>
        /// Read only while the footer renders: true sends the button to /menuPage, and the default
        /// false sends it to /searchBackup.
        /// </summary>
        public bool AdvancedEnabled { get; set; } = false;
        [Inject]
        IStringLocalizer<AOrderToolPrinterConfigData> LocalizerPrinterConfig { get; set; }
        [Inject]
        private IStringLocalizer<AOrderToolGeneral> Localizer { get; set; }
        [Inject]
        private IRestServices RestApiServices { get; set; }

        protected override void OnInitialized()
        {
            #region Preferences
            // Writes the string "true" under AgreementTerms each time the page initializes,
            // overwriting any earlier stored value.
            Preferences.Set("AgreementTerms", "true");
            #endregion

            #region .LOG
            Serilog.Log.Information("Loading start Page information about application");
            #endregion
        }

        /// <summary>
        /// Sequence numbers are literal and increasing so the renderer can match frames between
        /// renders; each child fragment restarts at 0 because it runs in its own builder context.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            #region Header
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "Class", "header");
            builder.OpenComponent<MudToolBar>(2);
            builder.AddAttribute(3, "ChildContent", (RenderFragment)RenderHeader);
            builder.CloseComponent();
            builder.CloseElement();
            #endregion

            #region Main content
            builder.OpenElement(4, "div");
            builder.AddAttribute(5, "class", "main-content-container");
            builder.OpenComponent<MudGrid>(6);
            builder.AddComponentParameter(7, "Spacing", 1);
            builder.AddAttribute(8, "ChildContent", (RenderFragment)RenderMainContent);
            builder.CloseComponent();
            builder.CloseElement();
            #endregion

            #region Footer
            builder.OpenElement(9, "div");
            builder.AddAttribute(10, "class", "footer");
            builder.OpenComponent<MudToolBar>(11);
            builder.AddAttribute(12, "ChildContent", (RenderFragment)RenderFooter);
            builder.CloseComponent();
            builder.CloseElement();
            #endregion
        }

        private void RenderHeader(RenderTreeBuilder header)
        {
            // Spacers on both sides of ApplicationHeader center it within the toolbar.
            header.OpenComponent<MudSpacer>(0);
            header.CloseComponent();
            header.OpenComponent<ApplicationHeader>(1);
            header.AddComponentParameter(2, "SetMenuValue", 1);
            header.AddComponentParameter(3, "SetStepperValue", 2);
            header.AddComponentParameter(4, "SetSubStepperValue", 1);
            header.CloseComponent();
            header.OpenComponent<MudSpacer>(5);
            header.CloseComponent();
        }

        private void RenderMainContent(RenderTreeBuilder grid)
        {
            grid.OpenComponent<MudItem>(0);
            // MudGrid rows span 12 columns, so xs 4 here and xs 8 below split the row into one
            // third for the image and two thirds for the text.
            grid.AddComponentParameter(1, "xs", 4);
            grid.AddAttribute(2, "ChildContent", (RenderFragment)(item =>
            {
                item.OpenComponent<MudImage>(0);
                item.AddComponentParameter(1, "Src", "/Printergraphic-reversed-2.png");
                item.AddComponentParameter(2, "Style", "height:60vh; width:15vw");
                item.CloseComponent();
            }));
            grid.CloseComponent();

            grid.OpenComponent<MudItem>(3);
            grid.AddComponentParameter(4, "xs", 8);
            grid.AddAttribute(5, "ChildContent", (RenderFragment)RenderTexts);
            grid.CloseComponent();
        }

        private void RenderTexts(RenderTreeBuilder item)
        {
            item.OpenComponent<MudText>(0);
            item.AddComponentParameter(1, "Typo", Typo.body2);
            item.AddAttribute(2, "ChildContent", (RenderFragment)(text =>
            {
                text.OpenElement(0, "strong");
                text.AddContent(1, Localizer["HomeSecondQuestion"].Value);
                text.CloseElement();
            }));
            item.CloseComponent();

            // With four keys, the output is the bold question followed by line break, text, line
            // break, text, and so on, giving eight MudText components after the question.
            foreach (var key in HomeSecondTextKeys)
            {
                // Sequence numbers 3 and 4 repeat on every iteration, which is allowed inside a
                // loop; the region opened in AddBodyText gives each component its own sequence
                // scope for its inner numbers.
                AddBodyText(item, 3, LineBreak);
                // The lambda captures key, and foreach creates a fresh variable per iteration, so
                // each fragment looks up its own key when it renders.
                AddBodyText(item, 4, text => text.AddContent(0, Localizer[key].Value));
            }
        }

        private static void AddBodyText(RenderTreeBuilder builder, int sequence, RenderFragment content)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<MudText>(0);
            builder.AddComponentParameter(1, "MudText", true);
            builder.AddComponentParameter(2, "Typo", Typo.body2);
            builder.AddAttribute(3, "ChildContent", content);
            builder.CloseComponent();
            builder.CloseRegion();
        }

        private void RenderFooter(RenderTreeBuilder footer)
        {
            // The leading spacer pushes the button to the far end of the toolbar.
            footer.OpenComponent<MudSpacer>(0);
            footer.CloseComponent();
            footer.OpenComponent<MudButton>(1);
            footer.AddComponentParameter(2, "Variant", Variant.Filled);
            footer.AddComponentParameter(3, "Color", MudBlazor.Color.Primary);
            footer.AddComponentParameter(4, "Class", "size-button");
            // The target is chosen at render time, so a change to AdvancedEnabled shows only after
            // the next render.
            footer.AddComponentParameter(5, "Href", AdvancedEnabled ? "/menuPage" : "/searchBackup");
            footer.AddAttribute(6, "ChildContent", (RenderFragment)(button =>
            {
                button.OpenComponent<MudText>(0);
                button.AddComponentParameter(1, "Typo", Typo.body2);
                button.AddAttribute(2, "ChildContent", (RenderFragment)(text =>
                {
                    text.OpenElement(0, "strong");
                    text.AddContent(1, Localizer["btn_Understood"].Value);
                    text.CloseElement();
                }));
                button.CloseComponent();
            }));
            footer.CloseComponent();
        }
    }
}
