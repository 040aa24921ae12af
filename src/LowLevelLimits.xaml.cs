/*
 The assumption is we are using a logarithmic scale and find some way to show the dose. Basically we have dose in x axis

so we need to create a log scale linear equivalent.

 */

using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;

namespace HormesisVsLNT
{
    /// <summary>
    /// Interaction logic for LowLevelLimits.xaml
    /// </summary>
    public partial class LowLevelLimits : Window
    {
        /// <summary>
        /// dMin and dMax are the base-10 exponents at the two ends of the axis. They span doses
        /// from 10^-4 to 10^1, which is five decades, and each decade gets conversionFactor pixels.
        /// </summary>
        int dMin = -4;
        int dMax = 1;
        double minBackground = 0.002;   // Per ICRP Av. Annual Background Dose
        double maxBackground = 0.007;
        double limitGeo = 0.00015 /*per year*/;         // Max Allowable
        double limitICRP = 0.001;
        double limitAirCrew = 0.02;
        /// <summary>
        /// Canvas geometry in pixels. The axis runs from cvsLeft to cvsWidth - cvsRight, that is
        /// from 30 to 1070, and conversionFactor is derived from this width once, in the
        /// constructor.
        /// </summary>
        double cvsWidth = 1100;
        double cvsLeft = 30;
        double cvsRight = 30;
        /// <summary>
        /// The axis line and its major and minor ticks sit at this Y, with the ticks rising above
        /// it. The band rows are stacked below it.
        /// </summary>
        double baseLineY = 30;
        /// <summary>
        /// Row tops for the stacked labels and bands. The constructor fills them in before anything
        /// is drawn.
        /// </summary>
        double l1Y;
        double l2Y;
        double l3Y;
        double l4Y;
        double l5Y;
        double l6Y;
        double l7Y;  
        double l8Y;
        double l9Y;
        double l10Y;
        double l11Y;
        double l12Y;
        /// <summary>
        /// These are kept as fields because Window_Activated moves them once their ActualWidth is
        /// known.
        /// </summary>
        Label maxPlusGeo;
        Label maxPlusAirCrewNuclearWorker;
        Label maxPlusICRP;

        /// <summary>
        /// With the default geometry this is 1040 / 5 = 208 pixels per decade.
        /// </summary>
        double conversionFactor;    // Convert dose to canvas pixels
        /// <summary>
        /// Holds one label per major tick. Each label's Tag keeps its tick X for Window_Loaded.
        /// </summary>
        List<Label> radLables;

        Label backgroundLabel;
        /// <summary>
        /// Holds the ten brushes built by MakeColors. The draw methods pick them by index, so their
        /// order has to stay as built.
        /// </summary>
        List<Brush> brushList;
        Label geoLbl;
        Label lblICRP;
        Label evacGuide;
        Label measurableHealthEffects;
        Label ld50;

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // ActualWidth only exists after layout, so labels are re-centred here under their tick
            // X, kept in Tag. cvsWidth keeps the 1100 that conversionFactor came from, so the
            // mouse readout matches the ticks as drawn.
            if (radLables != null)
                foreach (Label radLable in radLables)
                {
                    // DrawBaseLine stores the tick X in Tag as a boxed double, so this cast holds
                    // only for labels added there.
                    double left = (double)(radLable.Tag);
                    // baseLineY - 30 = 0 puts the label at the canvas top, above ticks that reach
                    // up to baseLineY - 10.
                    Canvas.SetTop(radLable, baseLineY - 30);
                    Canvas.SetLeft(radLable, left - radLable.ActualWidth / 2);
                }
                        
        }

        public LowLevelLimits()
        {
            // Rows go down in 42-pixel steps from 30 to 408 for l10Y. They then go down in
            // 25-pixel steps to 433 and 458 for the footnote lines.
            l1Y = baseLineY;
            l2Y = l1Y + 42;
            l3Y = l2Y + 42;
            l4Y = l3Y + 42;
            l5Y = l4Y + 42;
            l6Y = l5Y + 42;
            l7Y = l6Y + 42;
            l8Y = l7Y + 42;
            l9Y = l8Y + 42;
            l10Y = l9Y + 42;
            l11Y = l10Y + 25;
            l12Y = l11Y + 25;
            // InitializeComponent loads the XAML that creates cvs, so it has to run before
            // DrawCanvas adds children to that canvas.
            InitializeComponent();
            // This has to be computed before DrawCanvas, since every RadLevel2X call scales by it.
            // With the defaults it is (1100 - 30 - 30) / (1 - (-4)) = 208.
            conversionFactor = (cvsWidth - cvsLeft - cvsRight) / (dMax - dMin);
            // brushList has to exist before DrawCanvas, because its label methods index into it.
            MakeColors();
            DrawCanvas();
        }
  
        /// <summary>
        /// Builds the shared palette: eight dark colours stepping from green toward red, then
        /// orange and red. For i = 1 the colour is (10, 118, 0), and for i = 7 it is (70, 58, 0).
        /// </summary>
        void MakeColors()
        {
            brushList = new List<Brush>();
            Color clr;
            for (int i = 0; i < 8; i++)
            {
                int segment = i * 10;
                clr = Color.FromArgb(255, (byte)segment,
                 (byte)(128 - segment),
                  0);
                brushList.Add(new SolidColorBrush(clr));
            }
            // Index 8 is orange and index 9 is red. DrawEmergencyLabels,
            // DrawObservableHealthEffectsLabel and drawLD50Label rely on these positions.
            brushList.Add(new SolidColorBrush(Color.FromArgb(255, 255, 80, 0)));
            brushList.Add(Brushes.Red);
        }


        /// <summary>
        /// Draws the whole chart once, from the constructor. The tick labels and the three "Max
        /// ..." labels get placeholder positions here. Window_Loaded and Window_Activated
        /// reposition them, since those handlers can read ActualWidth.
        /// </summary>
        void DrawCanvas()
        {

            // DrawBaseLine must come first, since it fills decadeLines before DrawSmallerDecades
            // reads it.
            DrawBaseLine();

            DrawBackgroundLabel();
            DrawGeoLabel();
            DrawICRPLabel();
            DrawMeasuredLabel();
            DrawEvacGuidelineLabel();
            DrawDosimetryLabels();
            DrawEmergencyLabels();
            DrawObservableHealthEffectsLabel();
            drawLD50Label();
            
            DrawGeoLimitLabel();
            DrawAirCrewLimitLabel();
            DrawICRPLimitLabel();
            
            DrawFootnote1();
            DrawFootnote2();

            Draw4PercentIncrease();
        }

        // Vertical lines with starting increment
        void DrawBaseLine()
        {
            // The decade width in pixels is conversionFactor, so the minor tick offsets are scaled
            // by it.
            CalculateDecadeLines(conversionFactor);

            Polyline pl = new Polyline();
            PointCollection pts = new PointCollection();
            pl.StrokeThickness = 1;
            pl.Stroke = new SolidColorBrush(Colors.Black);
            pts.Add(new Point(cvsLeft, baseLineY));
            pts.Add(new Point(cvsWidth - cvsRight, baseLineY));
            pl.Points = pts;
            cvs.Children.Add(pl);

            radLables = new List<Label>();
            int i = 0;
            // Draws six major ticks for D = -4 to 1, each conversionFactor apart, at X = 30, 238,
            // 446, 654, 862 and 1070.
            for (int D = dMin; D <= dMax; D++)
            {
                Line l4 = new Line();
                l4.Stroke = Brushes.Black;
                l4.StrokeThickness = 1;
                l4.X1 = cvsLeft + i * conversionFactor;
                // The last decade mark is the right end of the axis, so no minor ticks follow it.
                if (D < dMax)
                    DrawSmallerDecades(l4.X1);
                i++;
                l4.X2 = l4.X1;
                l4.Y1 = baseLineY;
                l4.Y2 = baseLineY - 10;
                cvs.Children.Add(l4);
                string fmt;
                // The format gives as many decimals as the exponent needs. D = -4 uses "N4" and
                // prints 0.0001, and D = -1 prints 0.1. D = 0 and D = 1 both use zero decimals,
                // printing 1 and 10.
                if (D == dMax)
                    fmt = "N0";
                else
                    fmt = "N" + (-D).ToString();
                Label rLbl = new Label();
                rLbl.Content = Math.Pow(10, D).ToString(fmt);
                rLbl.FontWeight = FontWeights.Bold;
                rLbl.FontFamily = new FontFamily("Calibri");
                rLbl.FontSize = 12;
                rLbl.Tag = l4.X1;
                radLables.Add(rLbl);
                cvs.Children.Add(rLbl);
                Canvas.SetTop(rLbl, l1Y);
                // ActualWidth is still 0 before layout, so this parks every label at the same X.
                // Window_Loaded later moves each one under its tick.
                Canvas.SetLeft(rLbl, cvsLeft + cvsWidth / 2 - rLbl.ActualWidth / 2);
                
            }
        }
        List<double> decadeLines;
        /// <summary>
        /// Fills decadeLines with log10(n) * decadeWidth for n = 1 to 9, the pixel offsets of 1x to
        /// 9x within a decade. With a width of 208, index 0 is 0, index 1 (2x) is about 62.6 and
        /// index 8 (9x) is about 198.5.
        /// </summary>
        void CalculateDecadeLines(double decadeWidth)
        {
            decadeLines = new List<double>();
            for (int n = 1; n <= 9; n++)
            {
                decadeLines.Add(Math.Log10(n) * decadeWidth);
            }
        }

        /// <summary>
        /// Draws the minor ticks for 2x to 9x to the right of the decade mark at leftPt. Index 0 is
        /// skipped because it coincides with the major tick.
        /// </summary>
        void DrawSmallerDecades(double leftPt)
        {
            
            for (int i = 1; i < 9; i++)
            {
                Line l = new Line();
                l.Stroke = Brushes.Black;
                l.StrokeThickness = .5;
                l.X1 = leftPt + decadeLines[i];
                l.X2 = l.X1;
                l.Y1 = baseLineY;
                l.Y2 = baseLineY - 7;
                cvs.Children.Add(l);
                Label xLbl = new Label();
                // The label is i + 1 because decadeLines[i] holds the offset of log10(i + 1).
                xLbl.Content = (i + 1).ToString();
                xLbl.FontSize = 10;
                cvs.Children.Add(xLbl);
                Canvas.SetLeft(xLbl, l.X1 - 12);
                Canvas.SetTop(xLbl, l.Y1 - 18);
            }
        }

       
        /// <summary>
        /// Used by cvs_MouseMove and Draw4PercentIncrease. It stays consistent with RadLevel2X only
        /// while dMin, dMax and the canvas fields keep the values conversionFactor was computed
        /// from.
        /// </summary>
        double X2RadLevel(double X)
        {
            // The inverse of RadLevel2X: X = 30 gives 10^(1 + (30 - 1070) / 208) = 10^-4 and
            // X = 1070 gives 10^1.
            return Math.Pow(10, dMax - dMin - 4 + (X - cvsWidth + cvsLeft) / conversionFactor);
        }

        /// <summary>
        /// Maps a dose onto canvas X by the log scale. A dose of 0.01 gives 208 * (-2 + 4) + 30 =
        /// 446, the third major tick. rl must be positive, because Math.Log10 returns negative
        /// infinity for zero and NaN for a negative value.
        /// </summary>
        double RadLevel2X(double rl)
        {
            return conversionFactor * (Math.Log10(rl) - dMin) + cvsLeft;
        }

        /// <summary>
        /// Sets the common style for the 18-point headline labels; the footnotes use it too.
        /// </summary>
        void SetLabelFont(ref Label lbl)
        {
            lbl.FontSize = 18;
            lbl.FontWeight = FontWeights.DemiBold;
            lbl.FontFamily = new FontFamily("Calibri");
        }

        void DrawBackgroundLabel()
        {
            
            backgroundLabel = new Label();
            backgroundLabel.Foreground = Brushes.Green;
            backgroundLabel.Content = "Natural Background (per year)";
            SetLabelFont(ref backgroundLabel);
            cvs.Children.Add(backgroundLabel);
            Canvas.SetTop(backgroundLabel, l1Y - 5);
            // The label is offset 50 px left of the minBackground mark so its text sits over the
            // band. The band itself runs from minBackground to maxBackground.
            Canvas.SetLeft(backgroundLabel, RadLevel2X(minBackground) - 50);
            // A 23-pixel stroke centred on l1Y + 35 spans l1Y + 23.5 to l1Y + 46.5. That matches
            // the height of the 23-pixel rectangles in the other rows.
            Line l1 = new Line();
            l1.Stroke = new SolidColorBrush(Color.FromArgb(200, 0, 255, 0));
            l1.StrokeThickness = 23;
            l1.X1 = RadLevel2X(minBackground);
            l1.X2 = RadLevel2X(maxBackground);
            l1.Y1 = l1Y + 35;
            l1.Y2 = l1Y + 35;
            cvs.Children.Add(l1);
            
        }



        #region High Dose Stuff


        /// <summary>
        /// Each row method follows the same pattern. It puts a label on the row top and a mark 27
        /// pixels below it, placed by RadLevel2X so the mark lines up with the axis ticks.
        /// </summary>
        void DrawGeoLabel()
        {
            geoLbl = new Label();
            geoLbl.Content = "U.S. Geologic Disposal Limit (per year) *";
            SetLabelFont(ref geoLbl);
            geoLbl.Foreground = Brushes.Green;
            cvs.Children.Add(geoLbl);
            Canvas.SetLeft(geoLbl, RadLevel2X(limitGeo) - 50);
            Canvas.SetTop(geoLbl, l2Y);
            // A short 5-pixel vertical tick, from 27 to 50 pixels below the row top, marks a
            // single dose rather than a range.
            Line l5 = new Line();
            l5.StrokeThickness = 5;
            l5.Stroke = new SolidColorBrush(Color.FromArgb(200, 0, 255, 0));
            l5.X1 = RadLevel2X(limitGeo);
            l5.X2 = l5.X1;
            l5.Y1 = l2Y + 27;
            l5.Y2 = l2Y + 50;
            cvs.Children.Add(l5);
        }

        void DrawICRPLabel()
        {
            lblICRP = new Label();
            SetLabelFont(ref lblICRP);
            lblICRP.Foreground = Brushes.Green;
            lblICRP.Content = "ICRP Guidance for Planned Exposure (per year)";
            cvs.Children.Add(lblICRP);
            // The label starts 100 pixels left of its tick, so the long text sits around the mark
            // rather than entirely to its right.
            Canvas.SetLeft(lblICRP, RadLevel2X(limitICRP) - 100);
            Canvas.SetTop(lblICRP, l3Y);
            Line l5 = new Line();
            l5.Stroke = new SolidColorBrush(Color.FromArgb(200, 0, 255, 0));
            l5.StrokeThickness = 5;
            l5.X1 = RadLevel2X(limitICRP);
            l5.X2 = l5.X1;
            l5.Y1 = l3Y + 27;
            l5.Y2 = l3Y + 50;
            cvs.Children.Add(l5);
        }

        /// <summary>
        /// Adds two more labels to the l3Y row, 20 pixels below its heading, and a third tick on
        /// that row at 0.005. "Proposed" takes brushList[1], and its † matches the footnote in
        /// DrawFootnote2.
        /// </summary>
        void DrawMeasuredLabel()
        {
            Label measuredLabel = new Label();
            SetLabelFont(ref measuredLabel);
            measuredLabel.Foreground = Brushes.Green;
            measuredLabel.Content = "Current";
            cvs.Children.Add(measuredLabel);
            Canvas.SetLeft(measuredLabel, RadLevel2X(0.00045));
            Canvas.SetTop(measuredLabel, l3Y + 20);
            Label proposed = new Label();
            SetLabelFont(ref proposed);
            proposed.Foreground = brushList[1];
            proposed.Content = "Proposed †";
            cvs.Children.Add(proposed);
            Canvas.SetLeft(proposed, RadLevel2X(0.0017));
            Canvas.SetTop(proposed, l3Y + 20);
            Line l16 = new Line();
            l16.Stroke = new SolidColorBrush(Color.FromArgb(200, 0, 255, 0));
            l16.StrokeThickness = 5;
            l16.X1 = RadLevel2X(0.005);
            l16.X2 = l16.X1;
            l16.Y1 = l3Y + 27;
            l16.Y2 = l3Y + 50;
            cvs.Children.Add(l16);
        }

        void DrawEvacGuidelineLabel()
        {
            evacGuide = new Label();
            SetLabelFont(ref evacGuide);
            evacGuide.Foreground = Brushes.Green;
            evacGuide.Content = "ICRP Guidance for Emergency Exposure (per year)";
            cvs.Children.Add(evacGuide);
            Canvas.SetLeft(evacGuide, RadLevel2X(0.02) - 200);
            Canvas.SetTop(evacGuide, l4Y);
            // The band spans 0.02 to 0.1. Its width is RadLevel2X(0.1) - RadLevel2X(0.02) = 208 *
            // log10(5), about 145 pixels, and its left edge is set at the lower dose.
            Rectangle el = new Rectangle();
            el.Height = 23;
            el.Width = RadLevel2X(0.1) - RadLevel2X(0.02);
            // A LinearGradientBrush with angle 0 shades left to right, here from light green to a
            // darker green.
            el.Fill = new LinearGradientBrush(Color.FromArgb(200, 0, 255, 0),
                Color.FromArgb(150, 30, 150, 0), 0);
            cvs.Children.Add(el);
            Canvas.SetLeft(el, RadLevel2X(0.02));
            Canvas.SetTop(el, l4Y + 27);
        }

        void DrawDosimetryLabels()
        {
            Label personalDose = new Label();
            SetLabelFont(ref personalDose);
            personalDose.Foreground = brushList[1];
            personalDose.Content = "Personal Dosemetry";
            cvs.Children.Add(personalDose);
            Canvas.SetTop(personalDose, l5Y);
            Canvas.SetLeft(personalDose, RadLevel2X(0.001));
            Rectangle dl1 = new Rectangle();
            dl1.Height = 23;
            // On a log axis a band's width is the difference of its two X values. From 0.0001 to
            // 0.02 that is 208 * log10(200), about 479 pixels.
            dl1.Width = RadLevel2X(0.02)- RadLevel2X(0.0001);
            // Both gradient stops are the same colour, so this fills solid.
            dl1.Fill = new LinearGradientBrush(Color.FromArgb(200, 0, 255, 0),
                Color.FromArgb(200, 0, 255, 0), 0);
            cvs.Children.Add(dl1);
            Canvas.SetLeft(dl1, RadLevel2X(0.0001));
            Canvas.SetTop(dl1, l5Y + 27);
            
            // The second band starts at 0.02, where the first ends, and reuses the gradient from
            // DrawEvacGuidelineLabel.
            Rectangle dl2 = new Rectangle();
            dl2.Height = 23;
            dl2.Width = RadLevel2X(0.1) - RadLevel2X(0.02);
            dl2.Fill = new LinearGradientBrush(Color.FromArgb(200, 0, 255, 0),
                Color.FromArgb(150, 30, 150, 0), 0);
            cvs.Children.Add(dl2);
            Canvas.SetLeft(dl2, RadLevel2X(0.02));
            Canvas.SetTop(dl2, l5Y + 27);
        }

        /// <summary>
        /// Draws three adjacent bands on the l6Y row: 0.01 to 0.25 in green, 0.25 to 4 shading
        /// green to red, and 4 to 10 in solid red. Each band's left edge is the previous band's
        /// right edge, and the second band's red end matches the third band's colour.
        /// </summary>
        void DrawEmergencyLabels()
        {
            Label eLbl = new Label();
            SetLabelFont(ref eLbl);
            eLbl.Foreground = brushList[8];
            eLbl.Content = "Emergency Dosemetry";
            cvs.Children.Add(eLbl);
            Canvas.SetTop(eLbl, l6Y);
            Canvas.SetLeft(eLbl, RadLevel2X(0.1));
            Rectangle el1 = new Rectangle();
            el1.Height = 23;
            el1.Width = RadLevel2X(0.25) - RadLevel2X(0.01);
            el1.Fill = new LinearGradientBrush(Color.FromArgb(200, 0, 255, 0),
                Color.FromArgb(150, 30, 150, 0), 0);
            cvs.Children.Add(el1);
            Canvas.SetTop(el1, l6Y + 27);
            Canvas.SetLeft(el1, RadLevel2X(0.01));

            Rectangle el2 = new Rectangle();
            el2.Height = 23;
            el2.Width = RadLevel2X(4) - RadLevel2X(0.25);
            el2.Fill = new LinearGradientBrush(Color.FromArgb(150, 30, 150, 0),
                Color.FromArgb(200, 255,0, 0), 0);
            cvs.Children.Add(el2);
            Canvas.SetTop(el2, l6Y + 27);
            Canvas.SetLeft(el2, RadLevel2X(.25));
            // LD 30 - 50
            Rectangle ld5 = new Rectangle();
            ld5.Height = 23;
            ld5.Width = RadLevel2X(10) - RadLevel2X(4);
            ld5.Fill = new SolidColorBrush(Color.FromArgb(200, 255, 0, 0));
            cvs.Children.Add(ld5);
            Canvas.SetTop(ld5, l6Y + 27);
            Canvas.SetLeft(ld5, RadLevel2X(4));

        }
       
        
        /// <summary>
        /// Repeats the 0.25-to-4 and 4-to-10 bands of DrawEmergencyLabels on the l7Y row. The label
        /// starts 120 pixels left of the 1 mark.
        /// </summary>
        void DrawObservableHealthEffectsLabel()
        {
            measurableHealthEffects = new Label();
            SetLabelFont(ref measurableHealthEffects);
            measurableHealthEffects.Foreground = brushList[8];
            measurableHealthEffects.Content = "Observable Human Health Effects";
            cvs.Children.Add(measurableHealthEffects);
            Canvas.SetLeft(measurableHealthEffects, RadLevel2X(1)-120);
            Canvas.SetTop(measurableHealthEffects, l7Y);
            Rectangle hl1 = new Rectangle();
            hl1.Height = 23;
            hl1.Width = RadLevel2X(4) - RadLevel2X(0.25);
            hl1.Fill = new LinearGradientBrush(Color.FromArgb(150, 30, 150, 0),
                Color.FromArgb(200, 255, 0, 0), 0);
            Canvas.SetLeft(hl1, RadLevel2X(0.25));
            Canvas.SetTop(hl1, l7Y + 27);
            cvs.Children.Add(hl1);
            Rectangle hl2 = new Rectangle();

            hl2.Height = 23;
            hl2.Width = RadLevel2X(10) - RadLevel2X(4);
            hl2.Fill = new LinearGradientBrush(Color.FromArgb(200, 255, 0, 0),
                Color.FromArgb(200, 255, 0, 0), 0);
            Canvas.SetLeft(hl2, RadLevel2X(4));
            Canvas.SetTop(hl2, l7Y + 27);
            cvs.Children.Add(hl2);
        }

        /// <summary>
        /// Marks 4 to 10 with a solid red band on the l8Y row. The label uses brushList[9], plain
        /// red.
        /// </summary>
        void drawLD50Label()
        {
            ld50 = new Label();
            SetLabelFont(ref ld50);
            ld50.Foreground = brushList[9];
            ld50.Content = "LD(50/30)";
            cvs.Children.Add(ld50);
            Canvas.SetLeft(ld50, RadLevel2X(4));
            Canvas.SetTop(ld50, l8Y);
            Rectangle ldl = new Rectangle();
            ldl.Height = 23;
            ldl.Width = RadLevel2X(10) - RadLevel2X(4);
            ldl.Fill = new SolidColorBrush(Color.FromArgb(200, 255,0, 00));

            Canvas.SetTop(ldl, l8Y + 27);
            Canvas.SetLeft(ldl, RadLevel2X(4));
            cvs.Children.Add(ldl);
        }

        /// <summary>
        /// Only the tick is placed here. The label's position waits for Window_Activated, which
        /// needs the label's rendered width.
        /// </summary>
        void DrawGeoLimitLabel()
        {
            maxPlusGeo = new Label();
            maxPlusGeo.Foreground = Brushes.Green;
            SetLabelFont(ref maxPlusGeo);
            maxPlusGeo.Content = "Max Backgound Plus Gelologic Disposal Limit";
            cvs.Children.Add(maxPlusGeo);
            Line l1 = new Line();
            l1.Stroke = new SolidColorBrush(Color.FromArgb(200, 0, 255, 0));
            l1.StrokeThickness = 5;
            // The tick is drawn at the maximum background plus limitGeo.
            l1.X1 = RadLevel2X(maxBackground + limitGeo);
            l1.X2 = l1.X1;
            // These ticks span 8 to 28 pixels below the row top, unlike the 27-to-50 ticks of the
            // rows above. That puts them beside the label text that Window_Activated places at the
            // row top.
            l1.Y1 = l7Y + 8;
            l1.Y2 = l7Y + 28;
            cvs.Children.Add(l1);

        }

        void DrawICRPLimitLabel()
        {
            maxPlusICRP = new Label();
            SetLabelFont(ref maxPlusICRP);
            maxPlusICRP.Foreground = Brushes.Green;
            maxPlusICRP.Content = "Max Background + ICRP Planned Exposure Limit";
            cvs.Children.Add(maxPlusICRP);
            Line l2 = new Line();
            l2.StrokeThickness = 5;
            l2.Stroke = new SolidColorBrush(Color.FromArgb(200, 0, 255, 0));
            // The sum is taken in dose before mapping: 0.007 + 0.001 = 0.008 gives X = 208 *
            // (log10(0.008) + 4) + 30, about 424.
            l2.X1 = RadLevel2X(maxBackground + limitICRP);
            l2.X2 = l2.X1;
            l2.Y1 = l8Y + 8;
            l2.Y2 = l8Y + 28;
            cvs.Children.Add(l2);

        }

        void DrawAirCrewLimitLabel()
        {
            maxPlusAirCrewNuclearWorker = new Label();
            SetLabelFont(ref maxPlusAirCrewNuclearWorker);
            maxPlusAirCrewNuclearWorker.Foreground = Brushes.Green;
            maxPlusAirCrewNuclearWorker.Content = "ICRP Air Crew or Nuclear Worker Limit ‡";
            cvs.Children.Add(maxPlusAirCrewNuclearWorker);
            Line l2 = new Line();
            l2.StrokeThickness = 5;
            l2.Stroke = new SolidColorBrush(Color.FromArgb(200, 0, 255, 0));
            // This tick is at limitAirCrew alone, 0.02, about X = 509.
            l2.X1 = RadLevel2X(limitAirCrew);
            l2.X2 = l2.X1;
            l2.Y1 = l9Y + 8;
            l2.Y2 = l9Y + 28;
            cvs.Children.Add(l2);
        }

        /// <summary>
        /// The footnotes are left-aligned at RadLevel2X(0.0001), which equals cvsLeft, 30. They sit
        /// on rows l10Y to l12Y, spaced 25 pixels apart.
        /// </summary>
        void DrawFootnote1()
        {
            Label footnote1 = new Label();
            SetLabelFont(ref footnote1);
            footnote1.Foreground = Brushes.Black;
            footnote1.Content = "* Maximum Individual Exposure Allowable for 10,000 years " +
                "at 10 Kilometer Boundary";
            cvs.Children.Add(footnote1);
            Canvas.SetLeft(footnote1, RadLevel2X(.0001));
            Canvas.SetTop(footnote1, l10Y);
        }


        void DrawFootnote2()
        {
            // This is the footnote for the "Proposed †" label drawn by DrawMeasuredLabel.
            Label highfootnote1 = new Label();
            SetLabelFont(ref highfootnote1);
            highfootnote1.Foreground = Brushes.Black;
            highfootnote1.Content = "† Proposal by Morgan Reyes";
            cvs.Children.Add(highfootnote1);
            Canvas.SetLeft(highfootnote1, RadLevel2X(.0001));
            Canvas.SetTop(highfootnote1, l11Y);

            Label footnote2 = new Label();
            SetLabelFont(ref footnote2);
            footnote2.Foreground = Brushes.Black;
            footnote2.Content = "‡ Averaged Over 5 years (That is, a Total of 100 mSv in 5 Years)";
            cvs.Children.Add(footnote2);
            Canvas.SetLeft(footnote2, RadLevel2X(.0001));
            Canvas.SetTop(footnote2, l12Y);
        }

        /// <summary>
        /// Draws a purple line of 98 segments, each 10 pixels wide, from X = 30 to 1010. Each
        /// segment ends at Y = 500 - X2RadLevel(30i - 1600) - 15.
        /// </summary>
        void Draw4PercentIncrease()
        {


            double lastY = 485;  // Bottom of y axis
            for (int i = 3; i <=100; i++)
            {


                Line l2 = new Line();
                l2.X1 = i * 10;
                l2.X2 = (i+1) * 10;
                l2.Y1 = lastY;
                // For i = 3 the argument is -1510, which gives 10^(1 - 2580 / 208), nearly 0, so Y
                // is about 485. At i = 90 the argument 1100 gives about 13.9 and Y about 471. At i
                // = 100 it gives about 386 and Y about 99.
                l2.Y2 =  500 - X2RadLevel(30 * i - 1600) - 15;
                // Carrying the end point forward keeps the segments joined into one continuous
                // line.
                lastY = l2.Y2;
                l2.Stroke = Brushes.Purple;
                l2.StrokeThickness = 1;

                cvs.Children.Add(l2);

            }

            Label lbl = new Label();
            lbl.Content = "Linear Dose-Response";
            lbl.FontFamily = new FontFamily("Calibri");
            lbl.FontSize = 12;
            lbl.Foreground = Brushes.Purple ;

            lbl.FontWeight = FontWeights.Bold;

            cvs.Children.Add(lbl);
            // The label is placed by fixed pixels rather than by dose, so it does not follow
            // changes to the axis geometry.
            Canvas.SetTop(lbl, 400);
            Canvas.SetLeft(lbl, 825);
        }


        #endregion

        /// <summary>
        /// Runs on each activation, after layout has given the labels an ActualWidth, and
        /// right-aligns each "Max ..." label against a dose mark. Running it again gives the same
        /// positions. RadLevel2X(0.007) is about 414, so a 300-pixel-wide label would start at
        /// about 114.
        /// </summary>
        private void Window_Activated(object sender, EventArgs e)
        {
            Canvas.SetTop(maxPlusGeo, l7Y);
            Canvas.SetLeft(maxPlusGeo, RadLevel2X(maxBackground) - maxPlusGeo.ActualWidth);
            Canvas.SetTop(maxPlusICRP, l8Y);
            Canvas.SetLeft(maxPlusICRP, RadLevel2X(maxBackground) - maxPlusICRP.ActualWidth + 10);
            Canvas.SetTop(maxPlusAirCrewNuclearWorker, l9Y);
            // The right edge of the air-crew label ends 30 pixels left of RadLevel2X(0.027), which
            // is about 536.
            Canvas.SetLeft(maxPlusAirCrewNuclearWorker, RadLevel2X(maxBackground +limitAirCrew) - 
                maxPlusAirCrewNuclearWorker.ActualWidth - 30);
        }

        /// <summary>
        /// The P key opens the print dialog. ShowDialog returns a nullable bool, so only an
        /// explicit true prints, and it prints the whole window as a visual.
        /// </summary>
        private void cvs_KeyDown(object sender, KeyEventArgs e)
        {
            if(e.Key == Key.P)
            {
                PrintDialog printDialog = new PrintDialog();
                if(printDialog.ShowDialog() == true)
                {
                    printDialog.PrintVisual(this, "test"); 
                }
            }
        }

        /// <summary>
        /// Turns the pointer X into a dose with X2RadLevel and shows it in sievert units and in
        /// rem. The conversion is radLevel * 100 rem.
        /// </summary>
        private void cvs_MouseMove(object sender, MouseEventArgs e)
        {
            Point ptTop = e.GetPosition(cvs);
            double X = ptTop.X;
            double radLevel = X2RadLevel(X);

            double rem = radLevel * 100;
            double sv = 0.0;
            string vu = null;
            string rvu = null;
            // Outside the axis the readout keeps its last text. Between the ends, radLevel lies
            // strictly between 0.0001 and 10, so one of the three unit branches always sets vu.
            if (X > cvsLeft && X < cvsWidth -cvsRight)
            {
                // Units are chosen by decade: below 0.001 the dose is shown in µSv, below 1 in
                // mSv, and up to 10 in Sv. For example, X = 400 gives 10^(1 + (400 - 1070) / 208),
                // about 0.006, shown as 6 mSv.
                if (radLevel >= .0001 && radLevel < .001)
                {
                    sv = radLevel * 1000000;
                    vu = " µSv";
                }
                else if (radLevel >= .001 && radLevel < 1)
                {
                    sv = radLevel * 1000;
                    vu = " mSv";
                }
                else if (radLevel >= 1 && radLevel <= 10)
                {
                    sv = radLevel;
                    vu = " Sv";
                }
                // A rem value below 1 is shown in mRem. For the same dose of about 0.006, rem is
                // about 0.6 and is shown as about 601 mRem.
                if (rem >= .001 && rem <= .999999)
                {
                    rvu = " mRem";
                    rem = rem * 1000;
                }
                else
                    rvu = " Rem";
                // "n0" rounds to a whole number with group separators, so 2.4 Sv reads "2 Sv" and
                // 1234 mRem reads "1,234 mRem" in cultures that use commas.
                lblDoseRate.Content = sv.ToString("n0") + vu + " Whole Body (" + 
                      rem.ToString("n0") + rvu + " Whole Body" + ")";
            }
        }
    }
}
