/*
 * Renders a progress header for a multi-step flow: a bold caption above a row of step icons.
 * OnInitialized first calls SetMenu, which picks the icon color and the number of icons from
 * SetMenuValue. It then calls SetStep, which resolves the caption through GetHeaderText and the
 * per-menu GetHeaders methods. BuildRenderTree reads the shared fields color, maxValue and
 * StepText, and compares each icon's position with SetStepperValue to choose its size and whether
 * it gets a color.
 */
using A_OrderTool.Domain.Services.Interfaces;
using A_OrderTool.Resources;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Routing;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using MudBlazor;

namespace A_OrderTool.Components.RemComponents
{
    public class ApplicationHeader : ComponentBase
    {
        /// <summary>
        /// SVG markup passed as the Icon parameter of every step icon, so only size and color tell
        /// the steps apart.
        /// </summary>
        private const string StepIcon = "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M12 2C6.47 2 2 6.47 2 12s4.47 10 10 10 10-4.47 10-10S17.53 2 12 2z\"/>";

        /// <summary>
        /// Chooses both the step count and color in SetMenu and the caption table in GetHeaderText;
        /// values 1 to 4 have captions, but only 2 and 3 produce step icons.
        /// </summary>
        [Parameter]
        public int SetMenuValue { get; set; }
        /// <summary>
        /// One-based position of the current step: icons before it are colored and the icon at it
        /// is enlarged; it also selects the caption.
        /// </summary>
        [Parameter]
        public int SetStepperValue { get; set; }
        /// <summary>
        /// Read only when SetStepperValue is 1 under menus 2 and 3, where it chooses between two
        /// captions.
        /// </summary>
        [Parameter]
        public int SetSubStepperValue { get; set; }

        [Inject]
        IStringLocalizer<AOrderToolPrinterConfigData> LocalizerPrinterConfig { get; set; } = default!;
        [Inject]
        IStringLocalizer<AOrderToolGeneral> Localizer { get; set; } = default!;

        [Inject]
        IRestServices RestApiServices { get; set; } = default!;

        /// <summary>
        /// Set by SetMenu before the first render; it stays Color.Default for menus without steps.
        /// </summary>
        public MudBlazor.Color color;
        /// <summary>
        /// Number of step icons drawn; 0 leaves the icon row empty.
        /// </summary>
        public int maxValue;
        /// <summary>
        /// SetStep overwrites this, and outside steps 1 to 8 it writes the same placeholder text
        /// again.
        /// </summary>
        public string StepText = "Define stepper text";


        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Sequence numbers are fixed literals so the renderer's diff can match frames between
            // renders; the three icon branches use separate ranges (10, 15, 20) so a change of
            // branch counts as a different frame.
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "d-flex flex-column align-center ");
            builder.OpenComponent<MudText>(2);
            builder.AddComponentParameter(3, "Typo", Typo.body1);
            builder.AddAttribute(4, "ChildContent", (RenderFragment)(content =>
            {
                content.OpenElement(5, "strong");
                content.AddContent(6, StepText);
                content.CloseElement();
            }));
            builder.CloseComponent();
            builder.AddMarkupContent(7, "\r\n    ");
            builder.OpenElement(8, "div");
            builder.AddAttribute(9, "class", "d-flex flex-row align-center");
            // With SetMenuValue 2 and SetStepperValue 3 this draws five icons: steps 1 and 2 small
            // in Primary, step 3 medium in Primary, and steps 4 and 5 small with no Color. A
            // SetStepperValue above maxValue draws every icon small and colored.
            for (int step = 1; step <= maxValue; step++)
            {
                if (step == SetStepperValue)
                {
                    builder.OpenComponent<MudIcon>(10);
                    builder.AddComponentParameter(11, "Icon", StepIcon);
                    builder.AddComponentParameter(12, "Color", color);
                    builder.AddComponentParameter(13, "Class", "mx-1");
                    builder.AddComponentParameter(14, "Size", Size.Medium);
                    builder.CloseComponent();
                }
                else if (step <= SetStepperValue)
                {
                    builder.OpenComponent<MudIcon>(15);
                    builder.AddComponentParameter(16, "Icon", StepIcon);
                    builder.AddComponentParameter(17, "Color", color);
                    builder.AddComponentParameter(18, "Class", "mx-1");
                    builder.AddComponentParameter(19, "Size", Size.Small);
                    builder.CloseComponent();
                }
                else
                {
                    // Future steps omit the Color parameter, so MudIcon falls back to its own
                    // default color.
                    builder.OpenComponent<MudIcon>(20);
                    builder.AddComponentParameter(21, "Icon", StepIcon);
                    builder.AddComponentParameter(22, "Class", "mx-1");
                    builder.AddComponentParameter(23, "Size", Size.Small);
                    builder.CloseComponent();
                }
            }
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Runs once at first initialization, so color, maxValue and StepText come from the
        /// parameters as first supplied; no other lifecycle method recomputes them when parameters
        /// change.
        /// </summary>
        protected override void OnInitialized()
        {
            // SetStep reads only parameters and none of the fields SetMenu writes, so swapping
            // these two calls would not change the result.
            SetMenu();
            SetStep();
        }

        private void SetMenu()
        {
            // Menus 1 and 4 fall to the default case: SetStep still resolves their captions, but
            // maxValue 0 leaves no icons.
            switch (SetMenuValue)
            {
                case 2:
                    color = MudBlazor.Color.Primary;
                    maxValue = 5;
                    break;
                case 3:
                    color = MudBlazor.Color.Secondary;
                    maxValue = 6;
                    break;
                default:
                    color = MudBlazor.Color.Default;
                    maxValue = 0;
                    break;
            }
        }
        private void SetStep()
        {
            // Cases 1 to 8 all make the same call, so the switch only acts as a range check; 0,
            // negative values and values above 8 keep the placeholder caption.
            switch (SetStepperValue)
            {
                case 1:
                    StepText = GetHeaderText(SetMenuValue, SetStepperValue, SetSubStepperValue);
                    break;
                case 2:
                    StepText = GetHeaderText(SetMenuValue, SetStepperValue, SetSubStepperValue);
                    break;
                case 3:
                    StepText = GetHeaderText(SetMenuValue, SetStepperValue, SetSubStepperValue);
                    break;
                case 4:
                    StepText = GetHeaderText(SetMenuValue, SetStepperValue, SetSubStepperValue);
                    break;
                case 5:
                    StepText = GetHeaderText(SetMenuValue, SetStepperValue, SetSubStepperValue);
                    break;
                case 6:
                    StepText = GetHeaderText(SetMenuValue, SetStepperValue, SetSubStepperValue);
                    break;
                case 7:
                    StepText = GetHeaderText(SetMenuValue, SetStepperValue, SetSubStepperValue);
                    break;
                case 8:
                    StepText = GetHeaderText(SetMenuValue, SetStepperValue, SetSubStepperValue);
                    break;
                default:
                    StepText = "Define stepper text";
                    break;
            }
        }

        /// <summary>
        /// Dispatches on the menu to one caption table; an unknown menu returns an empty string,
        /// which SetStep stores as the caption. Example: (2, 1, 2) goes to GetHeadersBackup, step
        /// 1, sub-step 2, and returns tlt_AddManualPrinter.
        /// </summary>
        public string GetHeaderText(int menu, int step, int subStep)
        {
            var txt = string.Empty;
            switch (menu)
            {
                case 1:
                    txt = GetHeadersStart(step, subStep);
                    break;
                case 2:
                    txt = GetHeadersBackup(step, subStep);
                    break;
                case 3:
                    txt = GetHeadersRestore(step, subStep);
                    break;
                case 4:
                    txt = GetHeadersView(step, subStep);
                    break;
                default:
                    break;
            }
            return txt;
        }

        /// <summary>
        /// Captions come from static properties of the AOrderToolGeneral resource class; subStep is
        /// ignored here, and steps from 4 up give an empty string.
        /// </summary>
        public string GetHeadersStart(int step, int subStep)
        {
            string result = string.Empty;
            switch (step)
            {
                case 1:
                    result = AOrderToolGeneral.tlt_Before;
                    break;
                case 2:
                    result = AOrderToolGeneral.tlt_Before;
                    break;
                case 3:
                    result = AOrderToolGeneral.tlt_Preferrred;
                    break;
                case 4:
                    break;
                default:
                    break;
            }
            return result;
        }
        public string GetHeadersBackup(int step, int subStep)
        {
            string result = string.Empty;
            switch (step)
            {
                case 1:
                    // Step 1 has two captions chosen by subStep; any subStep other than 1 or 2
                    // leaves the result empty.
                    switch (subStep)
                    {
                        case 1:
                            result = AOrderToolGeneral.tlt_Searching;
                            break;
                        case 2:
                            result = AOrderToolGeneral.tlt_AddManualPrinter;
                            break;
                    }
                    break;
                case 2:
                    result = AOrderToolGeneral.tlt_ConnectToPrinter;
                    break;
                case 3:
                    result = AOrderToolGeneral.tlt_ConnectedPrintersSummary;
                    break;
                case 4:
                    result = AOrderToolGeneral.tlt_PrinterBackupConfiguring;
                    break;
                case 5:
                    result = AOrderToolGeneral.tlt_FinalizeBackup;
                    break;
                // Steps 5 and 6 share one caption.
                case 6:
                    result = AOrderToolGeneral.tlt_FinalizeBackup;
                    break;
                default:
                    break;
            }
            return result;
        }
        public string GetHeadersRestore(int step, int subStep)
        {
            string result = string.Empty;
            switch (step)
            {
                // Steps 1 to 3 give the same captions as GetHeadersBackup; only steps 4 to 6
                // differ.
                case 1:
                    switch (subStep)
                    {
                        case 1:
                            result = AOrderToolGeneral.tlt_Searching;
                            break;
                        case 2:
                            result = AOrderToolGeneral.tlt_AddManualPrinter;
                            break;
                    }
                    break;
                case 2:
                    result = AOrderToolGeneral.tlt_ConnectToPrinter;
                    break;
                case 3:
                    result = AOrderToolGeneral.tlt_ConnectedPrintersSummary;
                    break;
                case 4:
                    result = AOrderToolGeneral.tlt_PrepareRestoreSettings;
                    break;
                case 5:
                    result = AOrderToolGeneral.tlt_RestoreConfiguration;
                    break;
                case 6:
                    result = AOrderToolGeneral.tlt_FinalizeRestore;
                    break;
                default:
                    break;
            }
            return result;
        }
        /// <summary>
        /// Only step 1 has a caption; every other step returns an empty string.
        /// </summary>
        public string GetHeadersView(int step, int subStep)
        {
            string result = string.Empty;
            switch (step)
            {
                case 1:
                    result = AOrderToolGeneral.tlt_ViewBackup;
                    break;
                case 2:
                    break;
                case 3:
                    break;
                case 4:
                    break;
                default:
                    break;
            }
            return result;
        }
    }
}
