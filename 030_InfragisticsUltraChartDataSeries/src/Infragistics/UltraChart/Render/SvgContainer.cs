/*
 * Writes a chart as an SVG document through an XmlTextWriter. CreateFile opens the root svg
 * element. For each shape, the caller sets per-primitive values, opens sections and closes them.
 * CloseFile then appends a tooltip group and its script before ending the root. SetPrimitiveValues
 * turns a primitive into data args, a javascript: link and tooltip text; OpenSection wraps the
 * following output in a, g and clipPath elements and counts them in sectionLevel so CloseSection
 * ends exactly that many. CreateFile sets the writer, chart control and event function name, so it
 * must run before any other writing method.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using Infragistics.UltraChart.Core.Primitives;
using Infragistics.Win.UltraWinChart;
using Infragistics.UltraChart.Core.Layers;
using Infragistics.UltraChart.Core.Util;
using Infragistics.UltraChart.Shared.Events;
using Infragistics.UltraChart.Shared.Styles;

namespace Infragistics.UltraChart.Render
{
	internal class SvgContainer
	{
        internal ArrayList programPrimitive = new ArrayList();

        /// <summary>
        ///  Private assignables
        /// </summary>
        private XmlTextWriter  svgTextWriter   = null;
        /// <summary>
        /// Count of elements OpenSection has started and not yet ended; CloseSection ends this many
        /// and resets it to zero.
        /// </summary>
        private int     sectionLevel    = 0;
        /// <summary>
        /// Numbers clipPath ids; it is never reset here, so ids stay distinct across every section
        /// of one container.
        /// </summary>
        private int     regionID        = 0;
        /// <summary>
        /// Data args of the current primitive, or null when it has no column info; the link and the
        /// tooltip text are built from them.
        /// </summary>
        private ChartDataEventArgs      _Args = null;
        private Primitive		_Primitive = null;
        private GradientStyle gradientStyle = GradientStyle.None;    
    
        /// <summary>
        /// Formatted tooltip for the current primitive; empty when it has no data args or after
        /// ClosePrimitiveValues.
        /// </summary>
        internal string TooltipString { get{return _ToolTipString;} set{_ToolTipString=value;} }
        internal Infragistics.UltraChart.Shared.Events.ChartDataEventArgs Args { get{return _Args;} set{_Args=value;} }
        internal Primitive Primitive { get{return _Primitive;} set{ _Primitive = value; } }

        internal System.Xml.XmlTextWriter TextWriter { get{return svgTextWriter;} set{svgTextWriter=value;} }
        internal Infragistics.UltraChart.Shared.Styles.GradientStyle GradientStyle { get{return gradientStyle;} set{gradientStyle=value;} }

        /// <summary>
        /// javascript: link for the current primitive; OpenSection writes an a element only while
        /// it is non-empty, and ClosePrimitiveValues resets it.
        /// </summary>
        private string urlString = "";
        private string _ToolTipString = "";

        /// <summary>
        /// Set by CreateFile; SetPrimitiveValues and CreateTooltipsScript read the chart core,
        /// chart type and tooltip settings from it.
        /// </summary>
        private Infragistics.Win.UltraWinChart.UltraChart chartControl;
        /// <summary>
        /// Name of the top-level script function the link calls; null or empty means no link is
        /// built.
        /// </summary>
        private String eventFunctionName;

        private bool _ForceInlineSvg = false;

        internal SvgContainer()
        {
        }

		internal void SetPrimitiveValues(Primitive primitive )
		{
			// Only primitives flagged with column info map to a data point; any other primitive
			// resets Args and Primitive so the previous shape's values are not reused.
			if ( ( primitive.Caps & Primitive.Capabilities.HasColumnInfo ) > 0 )
			{
				// get ChartDataEventArgs for this svg shape 
				Args = chartControl.ChartCore.GetChartInfoFromPrimitive( primitive );
				// get current primitive
				Primitive = primitive;
			}
            else
			{
				Args = null;
				Primitive = null;
			}

			// we need data args to generate url string
			if ( eventFunctionName != null && 
				 eventFunctionName.Length > 0 && 
				 Args != null )
			{
				// create url string
				urlString = "javascript:top." + eventFunctionName +
					"( null"            + 
					", " + Args.DataRow         + 
					", " + Args.DataColumn      + 
					", " + Args.DataValue.ToString( System.Globalization.CultureInfo.InvariantCulture ) +
					", '"+ EscapeScriptString( Args.RowLabel )    + "'" + 
					", '"+ EscapeScriptString( Args.ColumnLabel ) + "'" + 
					", 'MOUSE_CLICKED' "               +  	// event type
					", '"+ EscapeScriptString( Args.LayerID )     + "'"  +
                    " )";
			}

            // Puts the point's labels and values into the chart environment under keyword names,
            // then expands the tooltip format for this chart type and primitive against it; this
            // method does not remove those entries afterwards.
            if (Args != null)
            {
                this.chartControl.ChartCore.Environment["ITEM_LABEL"] = Args.ColumnLabel;
                this.chartControl.ChartCore.Environment["SERIES_LABEL"] = Args.RowLabel;
                this.chartControl.ChartCore.Environment["DATA_COLUMN"] = Args.DataColumn;
                this.chartControl.ChartCore.Environment["DATA_ROW"] = Args.DataRow;
                this.chartControl.ChartCore.Environment["DATA_VALUE"] = Args.DataValue;

                TooltipString = LabelFormatter.replaceKeywords(this.chartControl.ChartCore.Environment, TooltipLayer.GetTooltipFormat(this.chartControl.ChartType, primitive, this.chartControl.Tooltips, this.chartControl.ChartCore));
            }
            else
            {
                // No data point means no tooltip text.
                TooltipString = "";
            }
		}


        private static string EscapeScriptString( object value )
        {
            string text = Convert.ToString( value );
            StringBuilder sb = new StringBuilder( text.Length );
            foreach ( char c in text )
            {
                if ( ( c >= 'a' && c <= 'z' ) || ( c >= 'A' && c <= 'Z' ) || ( c >= '0' && c <= '9' ) || c == ' ' )
                {
                    sb.Append( c );
                }
                else
                {
                    // A char outside the BMP is a surrogate pair in .NET; each half is escaped
                    // separately, and JavaScript reads the two escapes back as the same pair.
                    sb.Append( "\\u" ).Append( ( (int)c ).ToString( "x4" ) );
                }
            }
            return sb.ToString();
        }


	    /// <summary>
	    /// Call after a primitive's shape is written, so the next OpenSection does not wrap
	    /// unrelated output in the previous link.
	    /// </summary>
	    internal void ClosePrimitiveValues()
		{
  			TooltipString = "";
			urlString=""; 
		}


        /// <summary>
        /// Replaces or adds the extension, e.g. chart.png becomes chart.svg and chart becomes
        /// chart.svg.
        /// </summary>
        internal static String SetSvgExtension( String fileName )
        {
            return Path.ChangeExtension( fileName, "svg" );
        }

        /// <summary>
        /// CreateFile and CloseFile both read this flag, so keep it unchanged between them; one
        /// call writes the XML declaration and the other ends the document.
        /// </summary>
        internal bool ForceInlineSvg
        {
            get
            {
                return _ForceInlineSvg;
            }
            set
            {
                _ForceInlineSvg = value;
            }
        }

        /// <summary>
        /// Starts an SVG document on the stream and leaves the root svg element open, so shapes and
        /// sections can be written into it until CloseFile ends it.
        /// </summary>
        internal void CreateFile( Stream stream, String SECU_KEY, Infragistics.Win.UltraWinChart.UltraChart chartControl, int width, int height, String eventName )
        {
            this.chartControl = chartControl;
            this.eventFunctionName = eventName;

            // The writer wraps the caller's stream from here on; CloseFile(true) closes both.
            svgTextWriter = new XmlTextWriter( stream, System.Text.Encoding.UTF8 );

            svgTextWriter.Formatting = Formatting.Indented;
            // The XML declaration is written only when the output is a standalone document.
            if (!ForceInlineSvg)
            {
                // write the header
                svgTextWriter.WriteStartDocument();
            }

            // write the root element
            svgTextWriter.WriteStartElement( "svg" );

            // write attributes for the root element
            svgTextWriter.WriteAttributeString( "xmlns",        "http://www.w3.org/2000/svg"    );
            // The xlink prefix serves the link href and the tooltip tref; the script looks up
            // DataArgs elements under the third prefix.
            svgTextWriter.WriteAttributeString( "xmlns:xlink",  "http://www.w3.org/1999/xlink"  );
            svgTextWriter.WriteAttributeString( "xmlns:igchart",  "http://www.infragistics.com/2006/chartSvg" );
            // The control name becomes the root id; ShowTooltips looks up the host element by this
            // id in the parent document to measure its pixel size.
            svgTextWriter.WriteAttributeString( "id",           chartControl.Name       );
            svgTextWriter.WriteAttributeString( "width",        "100%"                  );
            svgTextWriter.WriteAttributeString( "height",       "100%"                  );

            if (!ForceInlineSvg)
            {
                // For 400 by 300 this gives 0 0 400 300. With width and height at 100% and
                // preserveAspectRatio none, the drawing stretches to fill its host without keeping
                // its proportions.
                svgTextWriter.WriteAttributeString( "viewBox",   "0 0 " + ( width ).ToString() + " " +  ( height ).ToString()  );
            }
            svgTextWriter.WriteAttributeString( "preserveAspectRatio", "none" );
        }


        internal void CloseFile()
        {
            // Ends the document and also closes the underlying stream.
            CloseFile(true);
        }
        /// <summary>
        /// Order matters. Open sections are ended first so the tooltip group becomes a direct child
        /// of the root, written after and so drawn above every shape; then the root and the
        /// document are ended. With closeStream false the writer is only flushed and the caller
        /// keeps the stream.
        /// </summary>
        internal void CloseFile(bool closeStream)
        {
            // make sure all section are closed
            CloseSection();

            CreateTooltipsScript();

            // End the root element
            svgTextWriter.WriteEndElement();

            if (!ForceInlineSvg)
            {
                // End the document to close the file
                svgTextWriter.WriteEndDocument();
            }

            // Flushing before the optional close pushes all output to the stream even when it
            // stays open.
            svgTextWriter.Flush();
            if (closeStream)
            {
                svgTextWriter.Close();
            }
        }


        /// <summary>
        /// defines the basic structure for tooltips.  the tooltip will only use 3 colors as defined by
        /// the tooltip document:  background, border width, and the text color.  these are part of the
        /// tooltip rectangle and text that will be displayed when the mouse hovers over the object that
        /// has the tooltip.
        /// 
        /// the javascript is all that is needed for the tooltips to work.  the event call back may pass
        /// a null in for the first parameter only because it is not used in the javascript.  it is in
        /// place so that other handlers can potentially be present.  the delay for the tooltip to be
        /// presented is measured in milli seconds and can be changed by adjusting the timeout call back
        /// to a different value. 
        /// </summary>
        private void CreateTooltipsScript()
        {
            // GENERATE: tooltips
            svgTextWriter.WriteStartElement( "g" );
            // The script finds this group and its rect, text and tref by these ids, so the strings
            // must match; the group stays hidden until ShowTooltips sets display to inline.
            svgTextWriter.WriteAttributeString( "id"       , "tooltips"     );
            svgTextWriter.WriteAttributeString( "display"  , "none"         );    

            svgTextWriter.WriteStartElement( "rect" );				
            svgTextWriter.WriteAttributeString( "id"       , "tooltipsBackground" );
            GraphicsSvg.SetAttribute( "fill"   , chartControl.Tooltips.BackColor   , svgTextWriter );
            GraphicsSvg.SetAttribute( "stroke" , chartControl.Tooltips.BorderColor , svgTextWriter );
            // The box spans y from -17 to 0, so once the group is translated to the pointer the
            // box sits above it. The width 80 is only a start value; SetTooltipWidth replaces it
            // with the measured text length plus 8.
            svgTextWriter.WriteAttributeString( "y"        , "-17"          );    
            svgTextWriter.WriteAttributeString( "height"   , "17"           );    
            svgTextWriter.WriteAttributeString( "width"    , "80"           );    
            svgTextWriter.WriteAttributeString( "shape-rendering", "crispEdges" );
            svgTextWriter.WriteEndElement();					   
 
            // GENERATE: text
            svgTextWriter.WriteStartElement( "text" );				
            svgTextWriter.WriteAttributeString( "id"       , "tooltipsText" );
            GraphicsSvg.SetAttribute( "fill" , chartControl.Tooltips.FontColor , svgTextWriter );
            // The baseline at y -4 with x 4 keeps the 12-unit text inside the 17-unit box with 4
            // units of left padding.
            svgTextWriter.WriteAttributeString( "y"               , "-4"       );    
            svgTextWriter.WriteAttributeString( "x"               , "4"        );    
            svgTextWriter.WriteAttributeString( "font-size"       , "12"       );    
            svgTextWriter.WriteAttributeString( "text-rendering"      , "optimizeLegibility" );
            // The tref starts pointing at #active; ShowTooltips repoints it to the target
            // element's id.
            svgTextWriter.WriteStartElement( "tref" );				
            svgTextWriter.WriteAttributeString( "id"              , "tooltipsHref"             );    
            svgTextWriter.WriteAttributeString( "xlink:href"      , "#active"  );    
            svgTextWriter.WriteEndElement();					   
            svgTextWriter.WriteEndElement();					   
            svgTextWriter.WriteEndElement();					   

            String tooltipEvent;
            // MouseClick maps to the DOM click event, and any other value is lowercased. The
            // result must equal a type the script listens for (mousemove, click or mouseout)
            // before OnAllEvent will ever schedule a tooltip.
            if (chartControl.Tooltips.Display == TooltipDisplay.MouseClick)
            {
                tooltipEvent = "click";
            }
            else
            {
                tooltipEvent = chartControl.Tooltips.Display.ToString().ToLower();
            }
            
            // With Never no script is written, so the hidden group above is never shown.
            if (chartControl.Tooltips.Display != TooltipDisplay.Never)
            {
                // The script is assembled from fixed text with the event name, the show delay and
                // click-only lines spliced in. OnAllEvent hides any tooltip on each event. Only on
                // the configured event type does it record the target and schedule ShowTooltips. A
                // repeat event on the same target at the same position returns before hiding, so
                // it neither hides the tooltip nor restarts the delay.
                String script = 
              @"              var rootElement;
                if (document.rootElement && document.rootElement.tagName == 'svg')
                {
                    rootElement = document.rootElement;
                }

				if(rootElement != null)
				{
					function OnAllEvent(event)
					{
						var xPosition = 0;
                        var yPosition = 0;
                        if (rootElement == document.rootElement)
                        {
                            xPosition = event.clientX;
                            yPosition = event.clientY;
                        }
                        else
                        {
                            xPosition = event.offsetX;
                            yPosition = event.offsetY;
                        }

                        xPosition += 4;
                        yPosition -= 1;

						if(target == event.target && xCoordinate == xPosition && yCoordinate == yPosition)
						{
							return;
						}
                        HideTooltips();
                        if (event.type == tooltipEvent)
                        {
                            target = event.target;
						}
						if(event.target.id)
						{
                            var dataArgs = event.target.getElementsByTagName('igchart:DataArgs');
                            if (dataArgs && (dataArgs = dataArgs.item(0)))
                            {
                                var tmpA = new Object();
                                tmpA.dataRow = dataArgs.getAttribute('datarow');
                                tmpA.dataColumn = dataArgs.getAttribute('datacolumn');
                                tmpA.rowLabel = dataArgs.getAttribute('rowlabel');
                                tmpA.columnLabel = dataArgs.getAttribute('columnlabel');
                                tmpA.layerId = dataArgs.getAttribute('layerid');
                                tmpA.dataValue = dataArgs.getAttribute('dataValue');
                                dataArgs = tmpA;
                            }
							xCoordinate = xPosition;
							yCoordinate = yPosition;
                            if (event.type == tooltipEvent)
                            {
							    timeout = setTimeout('ShowTooltips()', ";
                
                // Delay in milliseconds before ShowTooltips runs: 1 in click mode, so the tip
                // appears at once, and 500 otherwise, so the pointer has to rest first.
                if (chartControl.Tooltips.Display == TooltipDisplay.MouseClick)
                {                    
                    script += "1";
                }
                else
                {
                    script += "500";
                }
            script += @");
                            }
                            if (dataArgs)
                            {
                                switch (event.type)
                                {
";

                // Listeners are attached only when the script runs inside a root svg element. The
                // variables declared after them are hoisted, so OnAllEvent can use them.
                script +=
          @"                              }
                            }
						}
					}
					rootElement.addEventListener('mousemove', OnAllEvent, false);
                    rootElement.addEventListener('click', OnAllEvent, false);
					rootElement.addEventListener('mouseout', OnAllEvent, false);
                    var tooltipEvent = '" + tooltipEvent + @"';
					var xCoordinate;
					var yCoordinate;
					var target;
					var tooltipsBackground = document.getElementById( 'tooltipsBackground' );
					var tooltips = document.getElementById( 'tooltips' );
					var tooltipsHref = document.getElementById( 'tooltipsHref' );
					var tooltipsText = document.getElementById( 'tooltipsText' );
					if (!tooltipsHref && tooltipsText.getElementsByTagName)
					{
						tooltipsHref = tooltipsText.getElementsByTagName('tref')[0];
					}
					var timeout;
                    
                    function GetDescText(el)
                    {
                        var descNode = el.getElementsByTagName('desc');
                        if (descNode && (descNode = descNode.item(0)) && descNode.childNodes && (textContent = descNode.childNodes.item(0)))
                        {
                            return textContent.data;     
                        }
                        return '';
                    }
					function HideTooltips()
					{
						clearTimeout(timeout);
						timeout = null;
";
					// HideTooltips first clears any pending show timer, so a tip scheduled for an
					// earlier target never appears after the pointer has moved on.
					script += @"						tooltips.setAttribute( 'display', 'none' );
";

                    // In click mode the remembered target is cleared on hide, so a second click at
                    // the same spot is not swallowed by the same-target check.
                    if (tooltipEvent == "click")
                    {
                        script += "						target = null;\r\n";
                    }

                    // ShowTooltips converts the pointer position into viewBox units when a parent
                    // page hosts the SVG. Scale is viewBox size over the host's client size: a
                    // 400-wide viewBox in an 800-pixel host gives 0.5, so pointer x 200 becomes
                    // 100. The current zoom divides the scale and the current pan is subtracted
                    // before scaling. The same scale is applied to the group.
                    script += @"					}
					function ShowTooltips()
					{
						timeout = null;
						tooltips.setAttribute( 'display', 'inline' );
						
						var xTranslate = xCoordinate;
						var yTranslate = yCoordinate;
                        var xScale = 1;
                        var yScale = 1;
						if (tooltips && tooltips.viewportElement)
						{
							var viewBox = tooltips.viewportElement.getAttribute('viewBox');
							var svgHtmlElement = this.parent && this.parent.document ? this.parent.document.getElementById(document.documentElement.id) : null;

							if (viewBox && svgHtmlElement)
							{
								var viewBoxTokens = viewBox.split(' ');
								var viewBoxWidth  = viewBoxTokens[2];
								var viewBoxHeight = viewBoxTokens[3];
								var pixelWidth    = svgHtmlElement.clientWidth;
								var pixelHeight   = svgHtmlElement.clientHeight;

								xScale = viewBoxWidth / pixelWidth;
								yScale = viewBoxHeight / pixelHeight;
                                if (document && document.documentElement && document.documentElement.getCurrentScale && document.documentElement.getCurrentTranslate)
                                {
                                    var scale = document.documentElement.getCurrentScale();
                                    var translate = document.documentElement.getCurrentTranslate();
                                    if (translate && translate.getX && translate.getY && scale)
                                    {
                                        xScale *= 1 / scale;
                                        yScale *= 1 / scale;
                                        xTranslate -= translate.getX();
                                        yTranslate -= translate.getY();
                                    }
                                }
                                xTranslate *= xScale;
								yTranslate *= yScale;
							}

						}
                        tooltips.setAttribute( 'transform', 'translate(' + xTranslate + ',' + yTranslate + ') scale(' + xScale + ',' + yScale + ')');
						tooltipsHref.setAttribute( 'xlink:href', '#' + target.id );
                        var textContent;
                      if (top.IGB.IsFirefox || top.IGB.IsIE9)
						{
						    textContent = tooltipsText.textContent = target.textContent;
                           setTimeout('SetTooltipWidth(' + xTranslate + ', ' + yTranslate + ', ' + viewBoxWidth + ', ' + viewBoxHeight + ', ' + xScale + ', ' + yScale + ')', 10);
						}
						else
						{
                            textContent = GetDescText(target);
							if (typeof(tooltipsText.getComputedTextLength) != ""unknown"")
							{
                                SetTooltipWidth(xTranslate, yTranslate, viewBoxWidth, viewBoxHeight, xScale, yScale);
							}
						}
";
                // In click mode ShowTooltips also schedules HideTooltips after 2000 ms, which
                // clears the target as well.
                if (tooltipEvent == "click")
                {
                    script += "						setTimeout(\"HideTooltips()\", 2000);";
                }
             
            // SetTooltipWidth sets the box width to the text length plus 8. If that passes the
            // viewBox's right edge, it shifts the box left by the overflow plus 5. For x 380, text
            // 50 and viewBox 400, the overflow is 380+58-400=38, so x becomes 337.
            script += 
          @"					}
                    function SetTooltipWidth(xTranslate, yTranslate, viewBoxWidth, viewBoxHeight, xScale, yScale)
                    {
                        var textBoxWidth = tooltipsText.getComputedTextLength() + 8;
                        var xOverflow = xTranslate + textBoxWidth - viewBoxWidth;
                        if (xOverflow > 0)
                        {   
                            xTranslate -= xOverflow + 5;
                            tooltips.setAttribute('transform', 'translate(' + xTranslate + ',' + yTranslate + ') scale(' + xScale + ',' + yScale + ')');
                        }
                        var yOverflow = -yTranslate;
                        tooltipsBackground.setAttribute('width', textBoxWidth);
                    }
				}";

                // CDATA keeps the script's < and & characters from needing XML escaping.
                svgTextWriter.WriteStartElement( "script" );				
                svgTextWriter.WriteCData( script ); 
                svgTextWriter.WriteEndElement();	
            }
        }


        /// <summary>
        /// checks the graphics object for clipping regions, transforms and the like that needs to
        /// be accounted for in the svg/xml generation.  certain gdi+ objects do not map directly
        /// to svg and therefore the resulting svg must compensate for these constructs in the most
        /// logical way possible.
        /// </summary>
        /// <param name="graphics">
        /// the gdi+ object to check for clipping regions, transforms and the like
        /// </param>
        internal void OpenSection( Graphics graphics )
        {
            // if there is a handler for the event insert the a element tags
            if ( urlString != "" )
            {
                // The link wraps everything written until CloseSection, so each level counted here
                // must be matched by one end element there.
                svgTextWriter.WriteStartElement( "a" );
                svgTextWriter.WriteAttributeString( "xlink:href", urlString      );    
                sectionLevel++;
            }

            // if there is a transform create a group statement
            if ( !graphics.Transform.IsIdentity )
            {
                // GDI+ matrix elements are in m11 m12 m21 m22 dx dy order, which matches SVG's
                // matrix(a b c d e f). The float values use the invariant culture, like the clip
                // rectangle below.
                float[] verticies     = graphics.Transform.Elements;

                // Example: a pure translation by 10 and 20 gives matrix(1 0 0 1 10 20).
                string info  = "matrix(" +  verticies[0].ToString( System.Globalization.CultureInfo.InvariantCulture ) + 
                    " "    +  verticies[1].ToString( System.Globalization.CultureInfo.InvariantCulture ) +
                    " "    +  verticies[2].ToString( System.Globalization.CultureInfo.InvariantCulture ) +
                    " "    +  verticies[3].ToString( System.Globalization.CultureInfo.InvariantCulture ) +
                    " "    +  verticies[4].ToString( System.Globalization.CultureInfo.InvariantCulture ) +
                    " "    +  verticies[5].ToString( System.Globalization.CultureInfo.InvariantCulture ) +
                    ")";
                svgTextWriter.WriteStartElement( "g" );
                svgTextWriter.WriteAttributeString( "transform", info );
                sectionLevel++;
            }

            // if there is a clip region create nested clipping regions and tags
            RectangleF recf = graphics.ClipBounds;
            // A clip group is written only when the clip bounds' X differs from this value. The
            // clipPath is written as a sibling just before the group that refers to it by id.
            if ( recf.X != -4194304f )
            {
                svgTextWriter.WriteStartElement( "clipPath" );
                // Incrementing before use makes the first id ClipRegion1.
                regionID++;
                svgTextWriter.WriteAttributeString( "id", "ClipRegion" + regionID.ToString() );
                svgTextWriter.WriteAttributeString( "clipPathUnits", "userSpaceOnUse" );
                svgTextWriter.WriteStartElement( "rect" );
                // The invariant culture keeps a dot as the decimal separator, e.g. 12.5 rather
                // than 12,5 under some locales.
                svgTextWriter.WriteAttributeString( "x"     , recf.X     .ToString( System.Globalization.CultureInfo.InvariantCulture ) );
                svgTextWriter.WriteAttributeString( "y"     , recf.Y     .ToString( System.Globalization.CultureInfo.InvariantCulture ) );
                svgTextWriter.WriteAttributeString( "width" , recf.Width .ToString( System.Globalization.CultureInfo.InvariantCulture ) );
                svgTextWriter.WriteAttributeString( "height", recf.Height.ToString( System.Globalization.CultureInfo.InvariantCulture ) );
                svgTextWriter.WriteEndElement();
                svgTextWriter.WriteEndElement();
                svgTextWriter.WriteStartElement( "g" );
                svgTextWriter.WriteAttributeString( "clip-path", "url(#ClipRegion" + regionID.ToString() + ")" );
                // Only the clip group counts as open; the clipPath element was already ended
                // above.
                sectionLevel++;
            }
        }


        /// <summary>
        /// is called to close off each section as we move through the chart graphics controller file.
        /// as we make calls to the graphics controller the sections have been opened as needed in the
        /// OpenSection method call.  the CloseSection method is used to close them off so there are
        /// no remaining unfinished constructs.
        /// </summary>
        internal void CloseSection()
        {
            // close all open sections
            for( int i = sectionLevel; i > 0; i-- )
            {
                // The writer tracks nesting, so this ends the innermost element first and closes
                // the link, transform and clip groups opened since the last reset, in reverse
                // order; repeated OpenSection calls nest and all are ended here.
                svgTextWriter.WriteEndElement();
            }

            // The next OpenSection starts counting from zero again.
            sectionLevel = 0;
        }
	}
}
