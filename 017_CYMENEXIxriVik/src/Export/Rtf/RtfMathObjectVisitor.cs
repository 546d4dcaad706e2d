/*
 * Writes the math objects of a document model as RTF math groups through a shared RtfBuilder. Each
 * Visit overload handles one object type: it opens a group with ExportStartTag, then usually
 * writes a properties group holding the object's flags, characters and character formatting.
 * Nothing in this class closes those groups, so each one is still open when Visit returns. A math
 * object with no parent is first wrapped in an extra OMathPara group by BeforeVisitMathObject. The
 * Convert helpers turn enum values into RTF keywords, and each falls back to a default for values
 * it does not list.
 */
using CYMENEX.IxriVik.Utils;
using CYMENEX.IxriVik.Model;
using System;
namespace CYMENEX.IxriVik.Export.Rtf
{
	/// <summary>
	/// Holds no state besides the builder and the character-properties exporter, so its output
	/// follows exactly the order in which the caller visits objects.
	/// </summary>
	internal class RtfMathObjectVisitor : IMathObjectVisitor
	{
		readonly RtfBuilder rtfBuilder;
		/// <summary>
		/// Used only to write merged character formatting inside the math control-properties group.
		/// </summary>
		readonly RtfCharacterPropertiesExporter characterPropertiesExporter;
		public RtfMathObjectVisitor(RtfBuilder rtfBuilder, RtfCharacterPropertiesExporter characterPropertiesExporter)
		{
			this.rtfBuilder = rtfBuilder;
			this.characterPropertiesExporter = characterPropertiesExporter;
		}
		/// <summary>
		/// A root object, one whose Parent is null, gets an OMathPara start group before its own
		/// tag, so a standalone object still sits inside a paragraph-level math group. Nested
		/// objects skip this step.
		/// </summary>
		void BeforeVisitMathObject(MathObject mathObject)
		{
			if (mathObject.Parent == null)
				ExportStartTag(RtfExportSR.OMathPara);
		}
		#region IMathObjectVisitor
		#region BaseMathObjects
		public void Visit(OMath oMath)
		{
			// A root OMath therefore gets an OMathPara group and then an OMath group. Its common
			// properties go directly into its own group rather than into a separate properties
			// group.
			BeforeVisitMathObject(oMath);
			ExportStartTag(RtfExportSR.OMath);
			ExportMathObjectCommonProperties(oMath);
		}
		/// <summary>
		/// Does not call BeforeVisitMathObject, because the paragraph writes its own OMathPara
		/// group. It writes the justification and then immediately opens an OMath group for its
		/// content.
		/// </summary>
		public void Visit(OMathPara oMathPara)
		{
			ExportStartTag(RtfExportSR.OMathPara);
			rtfBuilder.WriteInsideGroup(RtfExportSR.OMathParaProperties, () =>
			{
				// The enum is cast to int, so the control word carries the numeric value rather
				// than a keyword.
				rtfBuilder.WriteCommand(RtfExportSR.OMathParaPropertiesJustification, (int)oMathPara.Justification);
			});
			ExportStartTag(RtfExportSR.OMath);
		}
		public void Visit(Accent accent)
		{
			BeforeVisitMathObject(accent);
			ExportStartTag(RtfExportSR.Accent);
			rtfBuilder.WriteInsideGroup(RtfExportSR.AccentProperties, () =>
			{
				char? character = accent.Character;
				// A null character or the NUL character '\0' counts as absent, and then no
				// character group is written.
				if (character != null && character != '\0')
					rtfBuilder.WriteInsideGroup(string.Empty, () =>
					{
						// The cast unwraps the nullable, which was checked for null just above.
						WriteCharacter((char)character);
					});
				ExportMathObjectCommonProperties(accent);
			});
		}
		public void Visit(BarObject bar)
		{
			BeforeVisitMathObject(bar);
			ExportStartTag(RtfExportSR.BarObject);
			rtfBuilder.WriteInsideGroup(RtfExportSR.BarProperties, () =>
			{
				rtfBuilder.WriteInsideGroup(RtfExportSR.MathPosition, () =>
				{
					// The position is written as a keyword: "bot" when the bar is at the bottom,
					// otherwise "top".
					rtfBuilder.WriteText(bar.BarPositionAtBottom ? "bot" : "top");
				});
				ExportMathObjectCommonProperties(bar);
			});
		}
		public void Visit(BorderBox borderBox)
		{
			BeforeVisitMathObject(borderBox);
			ExportStartTag(RtfExportSR.BorderBox);
			rtfBuilder.WriteInsideGroup(RtfExportSR.BorderBoxProperties, () =>
			{
				ExportMathObjectCommonProperties(borderBox);
				// Each border flag becomes its own group containing "on". Flags that are false
				// write nothing at all rather than "off".
				if (borderBox.HideBottom)
					rtfBuilder.WriteInsideGroup(RtfExportSR.BorderBoxHideBottom, () =>
					{
						rtfBuilder.WriteText("on");
					});
				if (borderBox.HideLeft)
					rtfBuilder.WriteInsideGroup(RtfExportSR.BorderBoxHideLeft, () =>
					{
						rtfBuilder.WriteText("on");
					});
				if (borderBox.HideRight)
					rtfBuilder.WriteInsideGroup(RtfExportSR.BorderBoxHideRight, () =>
					{
						rtfBuilder.WriteText("on");
					});
				if (borderBox.HideTop)
					rtfBuilder.WriteInsideGroup(RtfExportSR.BorderBoxHideTop, () =>
					{
						rtfBuilder.WriteText("on");
					});
				if (borderBox.StrikeHorizontal)
					rtfBuilder.WriteInsideGroup(RtfExportSR.BorderBoxStrikeH, () =>
					{
						rtfBuilder.WriteText("on");
					});
				if (borderBox.StrikeVertical)
					rtfBuilder.WriteInsideGroup(RtfExportSR.BorderBoxStrikeV, () =>
					{
						rtfBuilder.WriteText("on");
					});
				if (borderBox.StrikeBottomLeftTopRight)
					rtfBuilder.WriteInsideGroup(RtfExportSR.BorderBoxStrikeBLTR, () =>
					{
						rtfBuilder.WriteText("on");
					});
				if (borderBox.StrikeTopLeftBottomRight)
					rtfBuilder.WriteInsideGroup(RtfExportSR.BorderBoxStrikeTLBR, () =>
					{
						rtfBuilder.WriteText("on");
					});
			});
		}
		public void Visit(BoxObject boxObject)
		{
			BeforeVisitMathObject(boxObject);
			ExportStartTag(RtfExportSR.MathBox);
			rtfBuilder.WriteInsideGroup(RtfExportSR.MathBoxProperties, () =>
			{
				ExportMathObjectCommonProperties(boxObject);
				if (boxObject.Alignment)
					rtfBuilder.WriteInsideGroup(RtfExportSR.MathBoxAlignment, () =>
					{
						rtfBuilder.WriteText("on");
					});
				if (boxObject.BreakAtStart)
					rtfBuilder.WriteInsideGroup(RtfExportSR.MathBoxBreak, () =>
					{
						// BreakAtStart is written as "1", while the other box flags use "on".
						rtfBuilder.WriteText("1");
					});
				if (boxObject.Differential)
					rtfBuilder.WriteInsideGroup(RtfExportSR.MathBoxDiff, () =>
					{
						rtfBuilder.WriteText("on");
					});
				if (boxObject.NoBreakable)
					rtfBuilder.WriteInsideGroup(RtfExportSR.MathBoxNoBreak, () =>
					{
						rtfBuilder.WriteText("on");
					});
				if (boxObject.OperatorEmulator)
					rtfBuilder.WriteInsideGroup(RtfExportSR.MathBoxOpEmu, () =>
					{
						rtfBuilder.WriteText("on");
					});
			});
		}
		public void Visit(Delimiter delimiter)
		{
			BeforeVisitMathObject(delimiter);
			ExportStartTag(RtfExportSR.Delimiter);
			rtfBuilder.WriteInsideGroup(RtfExportSR.DelimiterProperties, () =>
			{
				ExportMathObjectCommonProperties(delimiter);
				// The begin, end and separator characters are written only when set, each as a
				// Unicode math character inside its own group.
				if (delimiter.BeginChar.HasValue)
					rtfBuilder.WriteInsideGroup(RtfExportSR.DelimiterBeginCharacter, () =>
					{
						WriteCharacter(delimiter.BeginChar.Value);
					});
				if (delimiter.EndChar.HasValue)
					rtfBuilder.WriteInsideGroup(RtfExportSR.DelimiterEndCharacter, () =>
					{
						WriteCharacter(delimiter.EndChar.Value);
					});
				if (delimiter.SepChar.HasValue)
					rtfBuilder.WriteInsideGroup(RtfExportSR.DelimiterSepCharacter, () =>
					{
						WriteCharacter(delimiter.SepChar.Value);
					});
				if (delimiter.Grow)
					rtfBuilder.WriteInsideGroup(RtfExportSR.Grow, () =>
					{
						rtfBuilder.WriteText("on");
					});
				// The shape is always written: "centered" for the Centered shape and "match" for
				// any other value.
				rtfBuilder.WriteInsideGroup(RtfExportSR.DelimiterShape, () =>
				{
					rtfBuilder.WriteText(delimiter.ShapeType == DelimiterCharacterShape.Centered ? "centered" : "match");
				});
			});
		}
		/// <summary>
		/// Degree, argument, numerator, denominator, function name, limit and script parts all
		/// share this layout: an argument-properties group holding the size, followed by the
		/// character formatting.
		/// </summary>
		public void Visit(Degree degree)
		{
			BeforeVisitMathObject(degree);
			ExportStartTag(RtfExportSR.Degree);
			rtfBuilder.WriteInsideGroup(RtfExportSR.ArgumentProperties, () =>
			{
				rtfBuilder.WriteInsideGroup(RtfExportSR.ArgumentSize, () =>
				{
					// ArgumentSize is written as its ToString text.
					rtfBuilder.WriteText(degree.ArgumentSize.ToString());
				});
				ExportMathObjectCommonProperties(degree);
			});
		}
		public void Visit(BaseArgumentObject argument)
		{
			BeforeVisitMathObject(argument);
			ExportStartTag(RtfExportSR.Argument);
			rtfBuilder.WriteInsideGroup(RtfExportSR.ArgumentProperties, () =>
			{
				rtfBuilder.WriteInsideGroup(RtfExportSR.ArgumentSize, () =>
				{
					rtfBuilder.WriteText(argument.ArgumentSize.ToString());
				});
				ExportMathObjectCommonProperties(argument);
			});
		}
		public void Visit(EquationArray arrayObject)
		{
			BeforeVisitMathObject(arrayObject);
			ExportStartTag(RtfExportSR.EquationArray);
			rtfBuilder.WriteInsideGroup(RtfExportSR.EquationArrayProperties, () =>
			{
				ExportMathObjectCommonProperties(arrayObject);
				rtfBuilder.WriteInsideGroup(RtfExportSR.MathBaseJustification, () =>
				{
					// BaseJs goes through ConvertMatrixVerticalJustification, so an unlisted value
					// is written as "center".
					rtfBuilder.WriteText(ConvertMatrixVerticalJustification(arrayObject.BaseJs));
				});
				// MaxDist and ObjDist are written only when true.
				if (arrayObject.MaxDist)
					rtfBuilder.WriteInsideGroup(RtfExportSR.MathMaxDistance, () =>
					{
						rtfBuilder.WriteText("on");
					});
				if (arrayObject.ObjDist)
					rtfBuilder.WriteInsideGroup(RtfExportSR.MathObjectDistance, () =>
					{
						rtfBuilder.WriteText("on");
					});
				// Row spacing and its rule are always written, whatever the flags above are.
				rtfBuilder.WriteInsideGroup(RtfExportSR.MathRowSpacing, () =>
				{
					rtfBuilder.WriteText(arrayObject.RowSpacing.ToString());
				});
				rtfBuilder.WriteInsideGroup(RtfExportSR.MathRowSpacingRule, () =>
				{
					rtfBuilder.WriteText(arrayObject.RowSpacingRule.ToString());
				});
			});
		}
		public void Visit(Fraction fraction)
		{
			BeforeVisitMathObject(fraction);
			ExportStartTag(RtfExportSR.Fraction);
			rtfBuilder.WriteInsideGroup(RtfExportSR.FractionProperties, () =>
			{
				rtfBuilder.WriteInsideGroup(RtfExportSR.FructionType, () =>
				{
					// The fraction type becomes a short keyword; for example, Skewed becomes
					// "skw".
					rtfBuilder.WriteText(ConvertFractionType(fraction.Type));
				});
				ExportMathObjectCommonProperties(fraction);
			});
		}
		public void Visit(Denominator denominator)
		{
			BeforeVisitMathObject(denominator);
			ExportStartTag(RtfExportSR.Denominator);
			rtfBuilder.WriteInsideGroup(RtfExportSR.ArgumentProperties, () =>
			{
				rtfBuilder.WriteInsideGroup(RtfExportSR.ArgumentSize, () =>
				{
					rtfBuilder.WriteText(denominator.ArgumentSize.ToString());
				});
				ExportMathObjectCommonProperties(denominator);
			});
		}
		public void Visit(Numenator numenator)
		{
			BeforeVisitMathObject(numenator);
			ExportStartTag(RtfExportSR.Numenator);
			rtfBuilder.WriteInsideGroup(RtfExportSR.ArgumentProperties, () =>
			{
				rtfBuilder.WriteInsideGroup(RtfExportSR.ArgumentSize, () =>
				{
					rtfBuilder.WriteText(numenator.ArgumentSize.ToString());
				});
				ExportMathObjectCommonProperties(numenator);
			});
		}
		public void Visit(Function function)
		{
			BeforeVisitMathObject(function);
			ExportStartTag(RtfExportSR.Function);
			rtfBuilder.WriteInsideGroup(RtfExportSR.FunctionProperties, () =>
			{
				// Only character formatting goes into the function properties group, since no
				// function flags are exported here.
				ExportMathObjectCommonProperties(function);
			});
		}
		public void Visit(FunctionName functionName)
		{
			BeforeVisitMathObject(functionName);
			ExportStartTag(RtfExportSR.FunctionName);
			rtfBuilder.WriteInsideGroup(RtfExportSR.ArgumentProperties, () =>
			{
				rtfBuilder.WriteInsideGroup(RtfExportSR.ArgumentSize, () =>
				{
					rtfBuilder.WriteText(functionName.ArgumentSize.ToString());
				});
				ExportMathObjectCommonProperties(functionName);
			});
		}
		public void Visit(GroupCharacter groupCharacter)
		{
			BeforeVisitMathObject(groupCharacter);
			ExportStartTag(RtfExportSR.GroupCharacter);
			rtfBuilder.WriteInsideGroup(RtfExportSR.GroupCharacterProperties, () =>
			{
				ExportMathObjectCommonProperties(groupCharacter);
				// Vertical justification and bar position are separate flags, and each is reduced
				// to "bot" or "top".
				rtfBuilder.WriteInsideGroup(RtfExportSR.VerticalJustification, () =>
				{
					rtfBuilder.WriteText(groupCharacter.IsVerticalJustificationBottom ? "bot" : "top");
				});
				rtfBuilder.WriteInsideGroup(RtfExportSR.MathPosition, () =>
				{
					rtfBuilder.WriteText(groupCharacter.BarPositionAtBottom ? "bot" : "top");
				});
				// The group character goes into an unnamed group and is written every time, unlike
				// the optional characters of Accent and NAry.
				rtfBuilder.WriteInsideGroup(string.Empty, () =>
				{
					WriteCharacter(groupCharacter.Character);
				});
			});
		}
		public void Visit(Limit limit)
		{
			BeforeVisitMathObject(limit);
			ExportStartTag(RtfExportSR.Limit);
			rtfBuilder.WriteInsideGroup(RtfExportSR.ArgumentProperties, () =>
			{
				rtfBuilder.WriteInsideGroup(RtfExportSR.ArgumentSize, () =>
				{
					rtfBuilder.WriteText(limit.ArgumentSize.ToString());
				});
				ExportMathObjectCommonProperties(limit);
			});
		}
		public void Visit(LowerLimit lowerLimit)
		{
			BeforeVisitMathObject(lowerLimit);
			ExportStartTag(RtfExportSR.LowerLimit);
			rtfBuilder.WriteInsideGroup(RtfExportSR.LowerLimitProperties, () =>
			{
				ExportMathObjectCommonProperties(lowerLimit);
			});
		}
		public void Visit(UpperLimit upperLimit)
		{
			BeforeVisitMathObject(upperLimit);
			ExportStartTag(RtfExportSR.UpperLimit);
			rtfBuilder.WriteInsideGroup(RtfExportSR.UpperLimitProperties, () =>
			{
				ExportMathObjectCommonProperties(upperLimit);
			});
		}
		public void Visit(MatrixObject matrix)
		{
			BeforeVisitMathObject(matrix);
			ExportStartTag(RtfExportSR.MathMatrix);
			rtfBuilder.WriteInsideGroup(RtfExportSR.MathMatrixProperties, () =>
			{
				ExportMathObjectCommonProperties(matrix);
				rtfBuilder.WriteInsideGroup(RtfExportSR.MathBaseJustification, () =>
				{
					rtfBuilder.WriteText(ConvertMatrixVerticalJustification(matrix.BaseJs));
				});
				// Column gap, gap rule and column spacing are always written as their ToString
				// text.
				rtfBuilder.WriteInsideGroup(RtfExportSR.MathMatrixColumnGap, () =>
				{
					rtfBuilder.WriteText(matrix.MatrixColumnGap.ToString());
				});
				rtfBuilder.WriteInsideGroup(RtfExportSR.MathMatrixColumnGapRule, () =>
				{
					rtfBuilder.WriteText(matrix.MatrixColumnGapRule.ToString());
				});
				rtfBuilder.WriteInsideGroup(RtfExportSR.MathMatrixColumnSpacing, () =>
				{
					rtfBuilder.WriteText(matrix.MatrixColumnSpacing.ToString());
				});
				// The placeholder flag is written only when placeholders are hidden.
				if(matrix.HidePlaceholders)
					rtfBuilder.WriteInsideGroup(RtfExportSR.MathMatrixHidePlaceholder, () =>
					{
						rtfBuilder.WriteText("on");
					});
				rtfBuilder.WriteInsideGroup(RtfExportSR.MathMatrixRowSpacing, () =>
				{
					rtfBuilder.WriteText(matrix.RowSpacing.ToString());
				});
				rtfBuilder.WriteInsideGroup(RtfExportSR.MathMatrixRowSpacingRule, () =>
				{
					rtfBuilder.WriteText(matrix.RowSpacingRule.ToString());
				});
				// Column settings are nested four groups deep: spacing, columns, column
				// properties, then count and justification. One column-properties group covers all
				// ColumnCount columns with a single justification; for example, 3 columns with
				// Right give a count of "3" and "right".
				rtfBuilder.WriteInsideGroup(RtfExportSR.MathMatrixColumnsSpacing, () =>
				{
					rtfBuilder.WriteInsideGroup(RtfExportSR.MathMatrixColumns, () =>
					{
						rtfBuilder.WriteInsideGroup(RtfExportSR.MathMatrixColumnsProperties, () =>
						{
							rtfBuilder.WriteInsideGroup(RtfExportSR.MathMatrixColumnsCount, () =>
							{
								rtfBuilder.WriteText(matrix.ColumnCount.ToString());
							});
							rtfBuilder.WriteInsideGroup(RtfExportSR.MathMatrixColumnJustification, () =>
							{
								rtfBuilder.WriteText(ConvertMatrixColumnJustification(matrix.ColumnJustification));
							});
						});
					});
				});
			});
		}
		/// <summary>
		/// A row only opens its start group: there is no root check, no properties group and no
		/// character formatting.
		/// </summary>
		public void Visit(MatrixRowObject matrix)
		{
			ExportStartTag(RtfExportSR.MathMatrixRow);
		}
		public void Visit(NAry nAry)
		{
			BeforeVisitMathObject(nAry);
			ExportStartTag(RtfExportSR.NAry);
			rtfBuilder.WriteInsideGroup(RtfExportSR.NAryProperties, () =>
			{
				// The n-ary operator character is optional and, like the accent character, goes
				// into an unnamed group.
				if (nAry.Char.HasValue)
					rtfBuilder.WriteInsideGroup(string.Empty, () =>
					{
						WriteCharacter(nAry.Char.Value);
					});
				// The limit location is always written, as "undovr" or "subsup".
				rtfBuilder.WriteInsideGroup(RtfExportSR.LimLoc, () =>
				{
					rtfBuilder.WriteText(ConvertLimitLocationType(nAry.LimitLocation));
				});
				if (nAry.IsLowerHidden)
					rtfBuilder.WriteInsideGroup(RtfExportSR.SubHide, () =>
					{
						rtfBuilder.WriteText("on");
					});
				if (nAry.IsUpperHidden)
					rtfBuilder.WriteInsideGroup(RtfExportSR.SupHide, () =>
					{
						rtfBuilder.WriteText("on");
					});
				if (nAry.Grow)
					rtfBuilder.WriteInsideGroup(RtfExportSR.Grow, () =>
					{
						rtfBuilder.WriteText("on");
					});
				ExportMathObjectCommonProperties(nAry);
			});
		}
		public void Visit(PhantomFunction phantom)
		{
			BeforeVisitMathObject(phantom);
			ExportStartTag(RtfExportSR.PhantomFunction);
			rtfBuilder.WriteInsideGroup(RtfExportSR.PhantomFunctionProperties, () =>
			{
				// Each phantom flag is written as "on" only when true, before the character
				// formatting.
				if(phantom.Show)
					rtfBuilder.WriteInsideGroup(RtfExportSR.PhantomFunctionShow, () =>
					{
						rtfBuilder.WriteText("on");
					});
				if(phantom.Transparent)
					rtfBuilder.WriteInsideGroup(RtfExportSR.PhantomFunctionTransparent, () =>
					{
						rtfBuilder.WriteText("on");
					});
				if(phantom.PhantomZeroAscent)
					rtfBuilder.WriteInsideGroup(RtfExportSR.PhantomFunctionPhantomZeroAscent, () =>
					{
						rtfBuilder.WriteText("on");
					});
				if(phantom.PhantomZeroDescent)
					rtfBuilder.WriteInsideGroup(RtfExportSR.PhantomFunctionPhantomZeroDescent, () =>
					{
						rtfBuilder.WriteText("on");
					});
				if(phantom.PhantomZeroWidth)
					rtfBuilder.WriteInsideGroup(RtfExportSR.PhantomFunctionPhantomZeroWidth, () =>
					{
						rtfBuilder.WriteText("on");
					});
				ExportMathObjectCommonProperties(phantom);
			});
		}
		public void Visit(Radical radical)
		{
			BeforeVisitMathObject(radical);
			ExportStartTag(RtfExportSR.Radical);
			rtfBuilder.WriteInsideGroup(RtfExportSR.RadicalProperties, () =>
			{
				// The degree-hidden flag appears only when the degree is hidden.
				if(radical.IsDegreeHidden)
					rtfBuilder.WriteInsideGroup(RtfExportSR.RadicalIsDegreeHidden, () =>
					{
						rtfBuilder.WriteText("on");
					});
				ExportMathObjectCommonProperties(radical);
			});
		}
		public void Visit(SubscriptPart subscriptPart)
		{
			BeforeVisitMathObject(subscriptPart);
			ExportStartTag(RtfExportSR.SubscriptPart);
			rtfBuilder.WriteInsideGroup(RtfExportSR.ArgumentProperties, () =>
			{
				rtfBuilder.WriteInsideGroup(RtfExportSR.ArgumentSize, () =>
				{
					rtfBuilder.WriteText(subscriptPart.ArgumentSize.ToString());
				});
				ExportMathObjectCommonProperties(subscriptPart);
			});
		}
		public void Visit(SuperscriptPart superscriptPart)
		{
			BeforeVisitMathObject(superscriptPart);
			ExportStartTag(RtfExportSR.SuperscriptPart);
			rtfBuilder.WriteInsideGroup(RtfExportSR.ArgumentProperties, () =>
			{
				rtfBuilder.WriteInsideGroup(RtfExportSR.ArgumentSize, () =>
				{
					rtfBuilder.WriteText(superscriptPart.ArgumentSize.ToString());
				});
				ExportMathObjectCommonProperties(superscriptPart);
			});
		}
		public void Visit(PreSubSuperscript preSubSuperscript)
		{
			BeforeVisitMathObject(preSubSuperscript);
			ExportStartTag(RtfExportSR.PreSubSuperscript);
			rtfBuilder.WriteInsideGroup(RtfExportSR.PreSubSuperscriptProperties, () =>
			{
				ExportMathObjectCommonProperties(preSubSuperscript);
			});
		}
		public void Visit(Subscript subscript)
		{
			BeforeVisitMathObject(subscript);
			ExportStartTag(RtfExportSR.Subscript);
			rtfBuilder.WriteInsideGroup(RtfExportSR.SubscriptProperties, () =>
			{
				ExportMathObjectCommonProperties(subscript);
			});
		}
		public void Visit(SubSuperscript subSuperscript)
		{
			BeforeVisitMathObject(subSuperscript);
			ExportStartTag(RtfExportSR.SubSuperscript);
			rtfBuilder.WriteInsideGroup(RtfExportSR.SubSuperscriptProperties, () =>
			{
				// For combined sub/superscripts only AlignScripts is exported. When it is false,
				// the properties group holds just the formatting.
				if(subSuperscript.AlignScripts)
					rtfBuilder.WriteInsideGroup(RtfExportSR.SubSuperscriptAlignment, () =>
					{
						rtfBuilder.WriteText("on");
					});
				ExportMathObjectCommonProperties(subSuperscript);
			});
		}
		public void Visit(Superscript superscript)
		{
			BeforeVisitMathObject(superscript);
			ExportStartTag(RtfExportSR.Superscript);
			rtfBuilder.WriteInsideGroup(RtfExportSR.SuperscriptProperties, () =>
			{
				ExportMathObjectCommonProperties(superscript);
			});
		}
		#endregion
		#endregion
		/// <summary>
		/// Writes nothing when the object has no character formatting. Otherwise it copies the
		/// formatting into a fresh CharacterProperties and passes that to
		/// CharacterPropertiesMerger. The merged result is exported inside a math
		/// control-properties group with FontSlot.Undefined and the CheckUseFontSize flag.
		/// </summary>
		void ExportMathObjectCommonProperties(MathObject mathObject)
		{
			var characterFormatting = mathObject.CharacterFormatting;
			// Casting to object makes this a plain reference check, bypassing any == operator the
			// formatting type may define.
			if((object)characterFormatting != null)
			{
				var info = new CharacterProperties(mathObject.PieceTable.DocumentModel);
				// History is disabled around CopyFrom so that filling the temporary properties
				// object is not recorded as a change to the document.
				mathObject.PieceTable.DocumentModel.History.DisableHistory();
				info.CopyFrom(mathObject.CharacterFormatting);
				mathObject.PieceTable.DocumentModel.History.EnableHistory();
				CharacterPropertiesMerger merger = new CharacterPropertiesMerger(mathObject.PieceTable.DocumentModel, info);
				rtfBuilder.WriteInsideGroup(RtfExportSR.MathCntrlProperties, () =>
				{
					characterPropertiesExporter.ExportCharacterProperties(merger.MergedProperties, FontSlot.Undefined, ExportCharacterPropertiesFlags.CheckUseFontSize);
				});
			}
		}
		/// <summary>
		/// Opens a new group and writes the tag as its first control word. The group is left open
		/// for the output that follows.
		/// </summary>
		void ExportStartTag(string tag)
		{
			rtfBuilder.OpenGroup();
			rtfBuilder.WriteCommand(tag);
		}
		void WriteCharacter(char character)
		{
			int unicode = char.ConvertToUtf32(character.ToString(), index:0);
			rtfBuilder.WriteCommand(RtfExportSR.MathCharacter, " \\u" + unicode + " ?");
		}
		string ConvertFractionType(FractionType type)
		{
			switch(type)
			{
				case FractionType.Stacked:
					return "bar";
				case FractionType.Skewed:
					return "skw";
				case FractionType.NoBar:
					return "nobar";
				case FractionType.Linear:
					return "lin";
			}
			// Values not listed fall back to "bar", the same keyword as Stacked.
			return "bar";
		}
		string ConvertLimitLocationType(LimitLocationType type)
		{
			switch (type)
			{
				case LimitLocationType.UnderOverLocation:
					return "undovr";
				case LimitLocationType.SubscriptSuperscriptLocation:
					return "subsup";
			}
			// Any other value is written as "undovr", the same as UnderOverLocation.
			return "undovr";
		}
		string ConvertMatrixVerticalJustification(MatrixVerticalJustification matrixVerticalJustification)
		{
			switch(matrixVerticalJustification)
			{
				case MatrixVerticalJustification.Top:
					return "top";
				case MatrixVerticalJustification.Bottom:
					return "bot";
				case MatrixVerticalJustification.Center:
					return "center";
			}
			// Unlisted values are written as "center", the same as Center.
			return "center";
		}
		string ConvertMatrixColumnJustification(MatrixColumnJustification justification)
		{
			switch(justification)
			{
				case MatrixColumnJustification.Left:
					return "left";
				case MatrixColumnJustification.Right:
					return "right";
				case MatrixColumnJustification.Center:
					return "center";
			}
			// Unlisted values fall back to "left", the same as Left.
			return "left";
		}
	}
}
