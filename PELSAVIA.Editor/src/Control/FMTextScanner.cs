/*
 * Loads a text by paste or from a file, marks each span's role in the text with a background
 * colour, and turns those colours into a list of chapters with their choices. SetText loads the
 * text and calls Scan, which paints the spans found by the four user-edited regex boxes. The user
 * can then repaint any selection with the colour buttons. Build reads the colours back character
 * by character into FactStructs, DisplayFactStructs lists them in the tree, and
 * trvResult_AfterSelect shows the details of the selected node. The background colours in rtbText
 * are the only link between scanning or hand marking and Build, so every role colour must stay
 * distinct.
 */
using Gnerx.Tools.Control.WinForm;
using Gnerx.Tools.Text;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using PELSAVIA.Editor.Pluggin.Interface.Generation;
using PELSAVIA.Editor.Resources;

namespace PELSAVIA.Editor.Control
{
	/// <summary>
	///     FMTextScanner
	/// </summary>
	public class FMTextScanner : Gnerx.Tools.Control.WinForm.FMNoTitleForm
	{
		private IContainer components;
		private RichTextBox rtbText;
		private BindingSource fMGenerationBindingSource;
		private ToolStrip tlsMenu;
		private ToolStripButton btnPaste;
		private ToolStripButton btnOpenFile;
		private OpenFileDialog ofdOpen;
		private SplitContainer splitContainer1;
		private ToolStrip toolStrip7;
		private ToolStripButton btnHighlightActionChapterReferences;
		private ToolStripButton btnHighlightChapterNumbers;
		private ToolStripButton btnHighlightActions;
		private ToolStripButton btnHighlightGotoExpression;
		private ToolStripButton btnHighlightChapterText;
		private ToolStripButton btnHighlightCondition;
		private ToolStripButton btnRemoveHighlight;
		private TreeView trvResult;
		private ToolStripButton btnBuild;
		private SplitContainer splitContainer2;
		private RichTextBox rtbResultDetails;
		private ToolStripButton btnScan;
		private ToolStrip toolStrip3;
		private ToolStripLabel lblIdentifier;
		private ToolStripLabel lblKind;
		/// <summary>
		/// btnCancel and btnOk set DialogResult and are the form's CancelButton and AcceptButton,
		/// so either one closes a modally shown form with that result.
		/// </summary>
		private CtlButton btnCancel;
		private CtlButton btnOk;
		/// <summary>
		/// Build sets the maximum to the text length and moves the bar once per character.
		/// </summary>
		private ProgressBar tsbProgress;
		/// <summary>
		/// During Build this shows the identifier of the last chapter number read.
		/// </summary>
		private Label lblStatus;
		private TableLayoutPanel tlpStatus;
		private SplitContainer splitContainer4;
		private SplitContainer splitContainer3;
		private TextBox tbxActions;
		private ToolStrip toolStrip4;
		private ToolStripLabel toolStripLabel4;
		private TextBox tbxChapterHeaders;
		private ToolStrip toolStrip2;
		private ToolStripLabel toolStripLabel2;
		private TextBox tbxGotoExpressions;
		private ToolStrip toolStrip1;
		private ToolStripLabel toolStripLabel1;
		private TextBox tbxConditionExpressions;
		private ToolStrip toolStrip6;
		private ToolStripLabel toolStripLabel3;
		private CtrlTitleBar ctlTitleBar;

		/// <summary>
		/// Scan runs this pattern over the whole text with RegexOptions.Singleline and paints only
		/// its named group ChapterId. The rest of each match keeps the chapter-text colour.
		/// </summary>
		public string ExpressionChapterHeaders
		{
			get { return tbxChapterHeaders.Text; }

			set { tbxChapterHeaders.Text = value; }
		}

		/// <summary>
		/// Scan paints the groups GotoExpressions, ChapterRef, ActionTextStart and ActionTextEnd.
		/// The literal token "&lt;GotoExpressions&gt;" is where the goto lines are spliced in, so a
		/// pattern without that token ignores the goto box.
		/// </summary>
		public string ExpressionActions
		{
			get { return tbxActions.Text; }

			set { tbxActions.Text = value; }
		}

		/// <summary>
		/// Lines are joined with '|' without escaping, so each line is a regex fragment and
		/// metacharacters in it keep their regex meaning.
		/// </summary>
		public string ExpressionGoTos
		{
			get { return tbxGotoExpressions.Text; }

			set { tbxGotoExpressions.Text = value; }
		}

		/// <summary>
		/// An empty box gives an empty group that succeeds with zero length at the start of each
		/// action, so it paints no characters.
		/// </summary>
		public string ExpressionConditionPrefixes
		{
			get { return tbxConditionExpressions.Text; }

			set { tbxConditionExpressions.Text = value; }
		}

		/// <summary>
		/// Build tells roles apart by comparing a character's background with these values using
		/// ==, so two roles sharing a colour could not be separated.
		/// </summary>
		private Color m_colorChapterNumber = Color.LightCoral;
		private Color m_colorChapterReference = Color.LightSalmon;
		private Color m_colorChapterText = Color.LightGreen;
		private Color m_colorAction = Color.LightBlue;
		private Color m_colorGoto = Color.DeepSkyBlue;
		/// <summary>
		/// Build has no branch for this colour, so a run in it adds nothing to the result.
		/// </summary>
		private Color m_colorNothing = Color.Transparent;
		private Color m_colorCondition = Color.MediumPurple;

		private RichTextBox m_cachedTextBox = new RichTextBox();

		/// <summary>
		/// Filled by Build and cleared at the start of each build. The tree nodes hold references
		/// to these same structs.
		/// </summary>
		public List<GenerationFactStruct> FactStructs = new List<GenerationFactStruct>();

		/// <summary>
		/// ColorButton must run after InitializeComponent, because it copies each button's existing
		/// image to get the swatch size.
		/// </summary>
		public FMTextScanner()
		{
			InitializeComponent();
			base.SetTitleBar(ctlTitleBar);

			GThemeApparence.ApplyTo(this);

			ColorButton(btnHighlightGotoExpression, m_colorGoto);
			ColorButton(btnHighlightChapterNumbers, m_colorChapterNumber);
			ColorButton(btnHighlightActionChapterReferences, m_colorChapterReference);
			ColorButton(btnHighlightActions, m_colorAction);
			ColorButton(btnHighlightChapterText, m_colorChapterText);
			ColorButton(btnHighlightCondition, m_colorCondition);
			ColorButton(btnRemoveHighlight, m_colorNothing);

			lblKind.Text = string.Empty;
			lblIdentifier.Text = string.Empty;
		}

		/// <summary>
		/// The button image is replaced by a plain swatch of the colour with a black border.
		/// Transparent is shown as white so the "no highlight" swatch stays visible.
		/// </summary>
		private void ColorButton(ToolStripButton button, Color color)
		{
			if (color == Color.Transparent)
			{
				color = Color.White;
			}

			// The copy gives the swatch the same size as the original image, and the result
			// replaces that image.
			Bitmap b = new Bitmap(button.Image);
			Graphics g = Graphics.FromImage(b);
			g.Clear(color);
			g.DrawRectangle(Pens.Black, 0, 0, b.Width - 1, b.Height - 1);
			g.Dispose();

			button.Image = b;
		}

		/// <summary>
		/// Clipboard.GetText returns plain text, so formatting from the clipboard is not kept
		/// unless the text itself starts with an RTF header.
		/// </summary>
		private void btnPaste_Click(object sender, EventArgs e)
		{
			if (!Clipboard.ContainsText()) { return; }

			this.SetText(Clipboard.GetText());
		}

		/// <summary>
		/// If reading the file fails, SetText is never called and the current text and highlights
		/// stay as they were.
		/// </summary>
		private void btnOpenFile_Click(object sender, EventArgs e)
		{
			if (ofdOpen.ShowDialog() != DialogResult.OK) { return; }

			try
			{
				this.SetText(File.ReadAllText(ofdOpen.FileName));
			}
			catch (Exception exception)
			{
				FMMessageBox.Show(exception.Message);
			}
		}

		/// <summary>
		/// Repainting with Transparent takes the span out of the result, because Build skips runs
		/// in that colour.
		/// </summary>
		private void btnRemoveHighlight_Click(object sender, EventArgs e)
		{
			// Colouring requires a selection, so clicking with nothing selected does nothing.
			if (string.IsNullOrEmpty(rtbText.SelectedText)) { return; }
			rtbText.SelectionBackColor = m_colorNothing;
		}

		private void btnHighlightChapterText_Click(object sender, EventArgs e)
		{
			if (string.IsNullOrEmpty(rtbText.SelectedText)) { return; }
			rtbText.SelectionBackColor = m_colorChapterText;
		}

		private void btnHighlightCondition_Click(object sender, EventArgs e)
		{
			if (string.IsNullOrEmpty(rtbText.SelectedText)) { return; }
			rtbText.SelectionBackColor = m_colorCondition;
		}

		private void btnHighlightActionChapterReferences_Click(object sender, EventArgs e)
		{
			if (string.IsNullOrEmpty(rtbText.SelectedText)) { return; }
			rtbText.SelectionBackColor = m_colorChapterReference;
		}

		private void btnHighlightGotoExpression_Click(object sender, EventArgs e)
		{
			if (string.IsNullOrEmpty(rtbText.SelectedText)) { return; }
			rtbText.SelectionBackColor = m_colorGoto;
		}

		private void btnHighlightChapterNumbers_Click(object sender, EventArgs e)
		{
			if (string.IsNullOrEmpty(rtbText.SelectedText)) { return; }
			rtbText.SelectionBackColor = m_colorChapterNumber;
		}

		private void btnHighlightActions_Click(object sender, EventArgs e)
		{
			if (string.IsNullOrEmpty(rtbText.SelectedText)) { return; }
			rtbText.SelectionBackColor = m_colorAction;
		}

		/// <summary>
		/// Scan catches and reports its own errors, so the catch here sees only loading failures,
		/// such as the Rtf setter rejecting malformed RTF. The method returns true only when the
		/// text is loaded.
		/// </summary>
		private bool SetText(string text)
		{
			rtbText.ResetText();
			try
			{
				// Input starting with an RTF header is loaded as rich text, and everything else as
				// plain text.
				if (text.StartsWith("{\\rtf"))
				{
					rtbText.Rtf = text;
				}
				else
				{
					// RichTextBox keeps line breaks as a single '\n', so carriage returns are
					// dropped to keep positions in Text aligned with selection positions used for
					// highlighting.
					rtbText.Text = text.Replace("\r", string.Empty);
				}

				this.Scan();

				return true;
			}
			catch (Exception exception)
			{
				FMMessageBox.Show(exception.Message);
			}

			return false;
		}

		/// <summary>
		/// This leaves the whole text selected. Later Highlight calls replace that selection.
		/// </summary>
		private void ResetHighlights()
		{
			rtbText.SelectAll();
			rtbText.SelectionBackColor = m_colorNothing;
		}

		/// <summary>
		/// For a group name the pattern does not define, Groups returns an unsuccessful group, so
		/// an action pattern without ActionTextStart or ActionTextEnd simply skips that part.
		/// </summary>
		private bool Highlight(Match match, string groupName, Color color)
		{
			return this.Highlight(match.Groups[groupName], color);
		}

		/// <summary>
		/// The result lets Scan require both GotoExpressions and ChapterRef before it paints an
		/// action. A successful zero-length group still counts as success.
		/// </summary>
		private bool Highlight(Group group, Color color)
		{
			if (!group.Success) { return false; }

			this.Highlight(group.Index, group.Length, color);
			return true;
		}

		/// <summary>
		/// Painting works through the selection, so the caret ends on the last span that was
		/// painted.
		/// </summary>
		private void Highlight(int pos, int length, Color color)
		{
			rtbText.Select(pos, length);
			rtbText.SelectionBackColor = color;
		}

		private void btnScan_Click(object sender, EventArgs e)
		{
			this.Scan();
		}

		/// <summary>
		/// Match indexes from rtbText.Text are used directly as selection positions. An invalid
		/// pattern throws inside the loop and is reported, and spans painted before the error keep
		/// their colours.
		/// </summary>
		private void Scan()
		{
			try
			{
				ResetHighlights();
				// After this every character has a role colour, so only later hand marking with
				// the remove button can leave text out of Build.
				Highlight(0, rtbText.TextLength, m_colorChapterText);

				// The chapter-number colour is painted over the whole text first, so any text no
				// rule marks ends up as chapter text.
				foreach (Match match in Regex.Matches(rtbText.Text, this.ExpressionChapterHeaders, RegexOptions.Singleline))
				{
					Highlight(match, "ChapterId", m_colorChapterNumber);
				}

				// Each line of the goto box becomes one alternative, inserted right after the
				// "<GotoExpressions>" token so it lands inside that named group. For example, "go
				// to\nturn to" yields "<GotoExpressions>go to|turn to" followed by whatever the
				// action pattern had after the token.
				string completeExpressionAction =
					this.ExpressionActions.Replace(
						"<GotoExpressions>",
						"<GotoExpressions>" + this.ExpressionGoTos.Replace("\r", string.Empty).Replace("\n", "|"));

				foreach (Match match in Regex.Matches(rtbText.Text, completeExpressionAction, RegexOptions.Singleline))
				{
					// A match is coloured as an action only when both the goto phrase and the
					// target chapter groups succeeded. Because && short-circuits, the reference is
					// not painted when the goto group failed.
					if (Highlight(match, "GotoExpressions", m_colorGoto) &&
					   Highlight(match, "ChapterRef", m_colorChapterReference))
					{
						// The order sets which colour wins where groups overlap: the condition is
						// painted over the action start, and the action end is painted last over
						// both.
						Highlight(match, "ActionTextStart", m_colorAction);

						// Condition prefixes are also joined into one alternation, one line per
						// alternative, wrapped in a named group.
						string completeExpressionCondition = @"(?<ConditionExpressions>" + this.ExpressionConditionPrefixes.Replace("\r", string.Empty).Replace("\n", "|") + ")";

						// The condition is searched only inside the action match, so its index is
						// relative to that match and is shifted by match.Index before painting.
						Match conditionMatch = Regex.Match(match.Value, completeExpressionCondition);
						if (conditionMatch.Groups["ConditionExpressions"].Success)
						{
							Highlight(conditionMatch.Groups["ConditionExpressions"].Index + match.Index, conditionMatch.Groups["ConditionExpressions"].Length, m_colorCondition);
						}

						Highlight(match, "ActionTextEnd", m_colorAction);
					}
				}
			}
			catch (Exception exception)
			{
				FMMessageBox.Show(exception.Message);
			}
		}

		/// <summary>
		/// Walks the text one character at a time and cuts it into runs of equal background colour.
		/// A run is interpreted by its colour once the next colour starts, so the meaning of the
		/// marks depends entirely on the exact colour values.
		/// </summary>
		private void Build()
		{
			// Starting from Transparent makes the first coloured character count as a colour
			// change. It closes an empty run that matches no role and adds nothing.
			Color previous = Color.Transparent;
			int pointerIndex = 0;

			FactStructs.Clear();
			// This placeholder collects anything before the first chapter number. It is added to
			// FactStructs as soon as that number starts.
			GenerationFactStruct currentFactStruct = new GenerationFactStruct()
			{
				Number = -1,
				ActionStructs = new List<GenerationActionStruct>()
			};

			// The action is filled across several runs (condition, action text, goto, reference)
			// and is added only when a closing rule fires.
			GenerationActionStruct currentActionStruct = new GenerationActionStruct()
			{
				DestinationFactNumber = -1,
				Description = string.Empty
			};

			// A hidden copy is read so that the many selections made here do not move the
			// selection or scrolling of the visible box.
			m_cachedTextBox.Rtf = rtbText.Rtf;

			tsbProgress.Value = 0;
			tsbProgress.Maximum = m_cachedTextBox.TextLength;

			// Example: "12" number, "You run." text, "Flee," action, " go to " goto, "5"
			// reference. At "12" the placeholder is added and a new chapter begins. At "You" the
			// run "12" gives Number 12. At "Flee" the chapter text is appended. At " go to " the
			// action text is added to Description and stays open. At "5" the goto run is ignored.
			// After the loop, "5" sets DestinationFactNumber 5, and the action and then the
			// chapter are added.
			for (var pos = 0; pos < m_cachedTextBox.TextLength; ++pos)
			{
				m_cachedTextBox.Select(pos, 1);
				Color currentColor = m_cachedTextBox.SelectionBackColor;
				// On a colour change, the run from pointerIndex up to the character before pos is
				// the one just ended.
				if (currentColor != previous)
				{
					// At the first character this selects zero characters.
					m_cachedTextBox.Select(pointerIndex, pos - pointerIndex);
					string currentText = m_cachedTextBox.SelectedText;
					string currentRtf = m_cachedTextBox.SelectedRtf;

					if (previous == m_colorChapterNumber)
					{
						int number = -1;
						// Numeric identifiers go to Number, anything else to Label. Number stays
						// -1 for labelled chapters, and that -1 is what the display checks.
						if (int.TryParse(currentText, out number))
						{
							currentFactStruct.Number = number;
						}
						else
						{
							currentFactStruct.Label = currentText;
						}

						// A chapter that has a label shows the label instead, because Number stays
						// -1.
						lblStatus.Text = currentFactStruct.Number >= 0 ? currentFactStruct.Number.ToString() : currentFactStruct.Label;
					}
					else if (previous == m_colorChapterReference)
					{
						int number = -1;
						if (int.TryParse(currentText, out number))
						{
							currentActionStruct.DestinationFactNumber = number;
						}
						else
						{
							currentActionStruct.DestinationFactLabel = currentText;
						}

						// A choice with no closing run ends on its reference.
						if (currentColor != m_colorAction)
						{
							currentFactStruct.ActionStructs.Add(currentActionStruct);

							currentActionStruct = new GenerationActionStruct()
							{
								DestinationFactNumber = -1
							};
						}
					}
					else if (previous == m_colorChapterText)
					{
						// Chapter text keeps its formatting but loses its highlight colour, and
						// several runs of the same chapter are appended together.
						currentFactStruct.RtfText = GRtfConverter.AppendRtf(
							currentFactStruct.RtfText,
							GRtfConverter.SetHighlight(currentRtf, Color.Transparent));
					}
					else if (previous == m_colorCondition)
					{
						// Several condition runs for one action are concatenated in order.
						currentActionStruct.BookConditionPrefix += currentText;
					}
					else if (previous == m_colorGoto)
					{
						// NOP
					}
					else if (previous == m_colorAction)
					{
						currentActionStruct.Description += currentText;

						// On finit une action
						if (currentColor != m_colorChapterReference && currentColor != m_colorGoto)
						{
							currentFactStruct.ActionStructs.Add(currentActionStruct);

							currentActionStruct = new GenerationActionStruct()
							{
								DestinationFactNumber = -1
							};
						}
					}

					// On a un nouveau numéro, on crée un élément
					if (currentColor == m_colorChapterNumber)
					{
						// A chapter is added only when the next number starts, or after the loop,
						// so each chapter gathers every run up to the next number.
						FactStructs.Add(currentFactStruct);
						currentFactStruct = new GenerationFactStruct()
						{
							Number = -1,
							ActionStructs = new List<GenerationActionStruct>()
						};
					}

					// pointerIndex moves only on a colour change, so it always marks the start of
					// the current run.
					pointerIndex = pos;
				}

				previous = currentColor;

				tsbProgress.Value = pos;
				// Keeps the window painting and the progress bar moving during the per-character
				// loop.
				Application.DoEvents();
			}

			// Handles the final run, which no colour change follows.
			if (m_cachedTextBox.TextLength != pointerIndex)
			{
				m_cachedTextBox.Select(pointerIndex, m_cachedTextBox.TextLength - pointerIndex);

				// A final run in the goto colour or an unknown colour adds no action, but the
				// current chapter is still added.
				if (previous == m_colorChapterText)
				{
					currentFactStruct.RtfText = GRtfConverter.AppendRtf(
						currentFactStruct.RtfText,
						GRtfConverter.SetHighlight(m_cachedTextBox.SelectedRtf, Color.Transparent));
				}
				else if (previous == m_colorAction)
				{
					currentActionStruct.Description += m_cachedTextBox.SelectedText;
					currentFactStruct.ActionStructs.Add(currentActionStruct);
				}
				else if (previous == m_colorChapterReference || previous == m_colorCondition)
				{
					// A final choice may end on its chapter reference or its condition.
					int number = -1;
					if (previous == m_colorCondition)
					{
						currentActionStruct.BookConditionPrefix += m_cachedTextBox.SelectedText;
					}
					else if (int.TryParse(m_cachedTextBox.SelectedText, out number))
					{
						currentActionStruct.DestinationFactNumber = number;
					}
					else
					{
						currentActionStruct.DestinationFactLabel = m_cachedTextBox.SelectedText;
					}
					currentFactStruct.ActionStructs.Add(currentActionStruct);
				}

				FactStructs.Add(currentFactStruct);
			}
		}
		/// <summary>
		/// Rebuilds the tree from FactStructs. Chapters with neither text nor choices are skipped,
		/// including the placeholder added before the first chapter number.
		/// </summary>
		private void DisplayFactStructs()
		{
			this.trvResult.Nodes.Clear();
			this.trvResult.Refresh();
			this.rtbResultDetails.Clear();

			this.lblKind.Text = string.Empty;
			this.lblIdentifier.Text = string.Empty;

			// Updates are held back while nodes are added, to avoid repainting after each node.
			trvResult.BeginUpdate();

			TreeNode rootNode = this.trvResult.Nodes.Add("Chapters");

			foreach (GenerationFactStruct factStruct in this.FactStructs)
			{
				if (string.IsNullOrEmpty(factStruct.RtfText) && factStruct.ActionStructs.Count == 0)
				{
					continue;
				}

				// Number -1 means the chapter was identified by a label.
				string factNumber = factStruct.Number >= 0 ? factStruct.Number.ToString() : factStruct.Label;

				// The node shows plain text taken from the chapter's RTF, while the details pane
				// later shows the RTF itself.
				string text = GRtfConverter.GetText(factStruct.RtfText, false, false);

				string nodeText = factNumber + ": " + text;
				// Node text is cut to 254 characters and line breaks are flattened to spaces. The
				// full text stays available in the tooltip.
				TreeNode factNode = rootNode.Nodes.Add(nodeText.Truncate(254).Replace('\n', ' ').Replace('\r', ' '));
				factNode.ToolTipText = text;
				factNode.Tag = factStruct;

				if (factStruct.ActionStructs.Count > 0)
				{
					foreach (GenerationActionStruct actionStruct in factStruct.ActionStructs)
					{
						// DestinationFactNumber -1 means the target was given as a label.
						string actionNumber = actionStruct.DestinationFactNumber >= 0 ? actionStruct.DestinationFactNumber.ToString() : actionStruct.DestinationFactLabel;

						string actionText = "(" + actionNumber + ") " + actionStruct.Description;

						// Unlike chapter nodes, line breaks in the action text are not flattened
						// here.
						TreeNode actionNode = factNode.Nodes.Add(actionText.Truncate(254));
						actionNode.ToolTipText = actionText;
						actionNode.Tag = actionStruct;

						if (!string.IsNullOrEmpty(actionStruct.BookConditionPrefix))
						{
							// A condition is shown as an untagged child of its action node.
							// AfterSelect recognises it by its parent's tag.
							actionNode.Nodes.Add(actionStruct.BookConditionPrefix);
						}
					}
				}
			}

			// Expanding the root shows every chapter with its actions and conditions without the
			// user clicking.
			rootNode.ExpandAll();
			rootNode.EnsureVisible();

			trvResult.EndUpdate();
		}

		private void btnBuild_Click(object sender, EventArgs e)
		{
			// The form is disabled while the build runs: Build calls Application.DoEvents, so a
			// click could otherwise start another build or a scan, or close the form, inside it.
			Enabled = false;
			this.Build();
			Enabled = true;
			// The tree is filled only after the form is enabled again, and it reflects the
			// FactStructs just built.
			this.DisplayFactStructs();
		}

		/// <summary>
		/// Labels and details are cleared first, so a node type with no details leaves them empty.
		/// </summary>
		private void trvResult_AfterSelect(object sender, TreeViewEventArgs e)
		{
			this.lblKind.Text = string.Empty;
			this.lblIdentifier.Text = string.Empty;
			this.rtbResultDetails.Clear();

			if (e.Node == null) { return; }

			if (e.Node.Tag is GenerationFactStruct)
			{
				GenerationFactStruct factStruct = (GenerationFactStruct)e.Node.Tag;

				// The same rule as the tree: a label is shown when Number is -1.
				string factNumber = factStruct.Number >= 0 ? factStruct.Number.ToString() : factStruct.Label;

				// Chapter text built by Build is normally RTF. Anything else is shown as plain
				// text.
				if (!string.IsNullOrEmpty(factStruct.RtfText) && factStruct.RtfText.StartsWith("{\\rtf"))
				{
					this.rtbResultDetails.Rtf = factStruct.RtfText;
				}
				else
				{
					this.rtbResultDetails.Text = factStruct.RtfText;
				}
				this.lblIdentifier.Text = factNumber;
				this.lblKind.Text = Translations.Fact;
			}
			else if (e.Node.Tag is GenerationActionStruct)
			{
				GenerationActionStruct actionStruct = (GenerationActionStruct)e.Node.Tag;
				// The identifier label shows the target chapter of the action, not the chapter
				// that contains it.
				string actionNumber = actionStruct.DestinationFactNumber >= 0 ? actionStruct.DestinationFactNumber.ToString() : actionStruct.DestinationFactLabel;

				this.rtbResultDetails.Text = actionStruct.Description;
				this.lblIdentifier.Text = actionNumber;
				this.lblKind.Text = Translations.Action;
			}
			else if (e.Node.Parent != null && e.Node.Parent.Tag is GenerationActionStruct)
			{
				this.lblKind.Text = Translations.Condition;
				this.rtbResultDetails.Text = e.Node.Text;
			}
			else
			{
                // The "Chapters" root node lands here, and its own text is shown.
                this.rtbResultDetails.Text = e.Node.Text;
			}
		}

		/// <summary>
		/// The hidden copy of the text box is disposed together with the designer components.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
				m_cachedTextBox.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds the layout. The left pane holds the four pattern boxes, the file and paste
		/// buttons, the source text and the colour buttons. The right pane holds the result tree
		/// and the details box with its kind and identifier labels. A bottom row holds the progress
		/// bar, the status label, OK and Cancel. Sizes, texts and most button images come from the
		/// form's resources.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FMTextScanner));
			this.splitContainer1 = new SplitContainer();
			this.splitContainer4 = new SplitContainer();
			this.splitContainer3 = new SplitContainer();
			this.tbxActions = new TextBox();
			this.toolStrip4 = new ToolStrip();
			this.toolStripLabel4 = new ToolStripLabel();
			this.tbxChapterHeaders = new TextBox();
			this.toolStrip2 = new ToolStrip();
			this.toolStripLabel2 = new ToolStripLabel();
			this.tbxGotoExpressions = new TextBox();
			this.toolStrip1 = new ToolStrip();
			this.toolStripLabel1 = new ToolStripLabel();
			this.tbxConditionExpressions = new TextBox();
			this.toolStrip6 = new ToolStrip();
			this.toolStripLabel3 = new ToolStripLabel();
			this.tlsMenu = new ToolStrip();
			this.btnOpenFile = new ToolStripButton();
			this.btnPaste = new ToolStripButton();
			this.rtbText = new RichTextBox();
			this.toolStrip7 = new ToolStrip();
			this.btnScan = new ToolStripButton();
			this.btnHighlightActionChapterReferences = new ToolStripButton();
			this.btnHighlightChapterNumbers = new ToolStripButton();
			this.btnHighlightActions = new ToolStripButton();
			this.btnHighlightGotoExpression = new ToolStripButton();
			this.btnHighlightChapterText = new ToolStripButton();
			this.btnHighlightCondition = new ToolStripButton();
			this.btnRemoveHighlight = new ToolStripButton();
			this.btnBuild = new ToolStripButton();
			this.splitContainer2 = new SplitContainer();
			this.trvResult = new TreeView();
			this.rtbResultDetails = new RichTextBox();
			this.toolStrip3 = new ToolStrip();
			this.lblKind = new ToolStripLabel();
			this.lblIdentifier = new ToolStripLabel();
			this.ofdOpen = new OpenFileDialog();
			this.fMGenerationBindingSource = new BindingSource(this.components);
			this.btnCancel = new CtlButton();
			this.btnOk = new CtlButton();
			this.tsbProgress = new ProgressBar();
			this.lblStatus = new Label();
			this.tlpStatus = new TableLayoutPanel();
			this.ctlTitleBar = new CtrlTitleBar();
			((ISupportInitialize)(this.splitContainer1)).BeginInit();
			this.splitContainer1.Panel1.SuspendLayout();
			this.splitContainer1.Panel2.SuspendLayout();
			this.splitContainer1.SuspendLayout();
			((ISupportInitialize)(this.splitContainer4)).BeginInit();
			this.splitContainer4.Panel1.SuspendLayout();
			this.splitContainer4.Panel2.SuspendLayout();
			this.splitContainer4.SuspendLayout();
			((ISupportInitialize)(this.splitContainer3)).BeginInit();
			this.splitContainer3.Panel1.SuspendLayout();
			this.splitContainer3.Panel2.SuspendLayout();
			this.splitContainer3.SuspendLayout();
			this.toolStrip4.SuspendLayout();
			this.toolStrip2.SuspendLayout();
			this.toolStrip1.SuspendLayout();
			this.toolStrip6.SuspendLayout();
			this.tlsMenu.SuspendLayout();
			this.toolStrip7.SuspendLayout();
			((ISupportInitialize)(this.splitContainer2)).BeginInit();
			this.splitContainer2.Panel1.SuspendLayout();
			this.splitContainer2.Panel2.SuspendLayout();
			this.splitContainer2.SuspendLayout();
			this.toolStrip3.SuspendLayout();
			((ISupportInitialize)(this.fMGenerationBindingSource)).BeginInit();
			this.tlpStatus.SuspendLayout();
			this.SuspendLayout();
			//
			// splitContainer1
			//
			this.splitContainer1.BackColor = Color.CornflowerBlue;
			resources.ApplyResources(this.splitContainer1, "splitContainer1");
			this.splitContainer1.Name = "splitContainer1";
			this.splitContainer1.Panel1.Controls.Add(this.splitContainer4);
			this.splitContainer1.Panel2.Controls.Add(this.splitContainer2);
			//
			// splitContainer4
			//
			resources.ApplyResources(this.splitContainer4, "splitContainer4");
			this.splitContainer4.Name = "splitContainer4";
			this.splitContainer4.Panel1.Controls.Add(this.splitContainer3);
			this.splitContainer4.Panel1.Controls.Add(this.tlsMenu);
			this.splitContainer4.Panel2.Controls.Add(this.rtbText);
			this.splitContainer4.Panel2.Controls.Add(this.toolStrip7);
			//
			// splitContainer3
			//
			this.splitContainer3.BackColor = Color.CornflowerBlue;
			resources.ApplyResources(this.splitContainer3, "splitContainer3");
			this.splitContainer3.Name = "splitContainer3";
			this.splitContainer3.Panel1.Controls.Add(this.tbxActions);
			this.splitContainer3.Panel1.Controls.Add(this.toolStrip4);
			this.splitContainer3.Panel1.Controls.Add(this.tbxChapterHeaders);
			this.splitContainer3.Panel1.Controls.Add(this.toolStrip2);
			this.splitContainer3.Panel2.Controls.Add(this.tbxGotoExpressions);
			this.splitContainer3.Panel2.Controls.Add(this.toolStrip1);
			this.splitContainer3.Panel2.Controls.Add(this.tbxConditionExpressions);
			this.splitContainer3.Panel2.Controls.Add(this.toolStrip6);
			//
			// tbxActions
			//
			this.tbxActions.BackColor = Color.White;
			this.tbxActions.BorderStyle = BorderStyle.None;
			resources.ApplyResources(this.tbxActions, "tbxActions");
			this.tbxActions.Name = "tbxActions";
			//
			// toolStrip4
			//
			this.toolStrip4.BackColor = Color.White;
			this.toolStrip4.GripStyle = ToolStripGripStyle.Hidden;
			this.toolStrip4.Items.AddRange(new ToolStripItem[] {
				this.toolStripLabel4});
			resources.ApplyResources(this.toolStrip4, "toolStrip4");
			this.toolStrip4.Name = "toolStrip4";
			//
			// toolStripLabel4
			//
			this.toolStripLabel4.Name = "toolStripLabel4";
			resources.ApplyResources(this.toolStripLabel4, "toolStripLabel4");
			//
			// tbxChapterHeaders
			//
			this.tbxChapterHeaders.BackColor = Color.White;
			this.tbxChapterHeaders.BorderStyle = BorderStyle.None;
			resources.ApplyResources(this.tbxChapterHeaders, "tbxChapterHeaders");
			this.tbxChapterHeaders.Name = "tbxChapterHeaders";
			//
			// toolStrip2
			//
			this.toolStrip2.BackColor = Color.White;
			this.toolStrip2.GripStyle = ToolStripGripStyle.Hidden;
			this.toolStrip2.Items.AddRange(new ToolStripItem[] {
				this.toolStripLabel2});
			resources.ApplyResources(this.toolStrip2, "toolStrip2");
			this.toolStrip2.Name = "toolStrip2";
			//
			// toolStripLabel2
			//
			this.toolStripLabel2.Name = "toolStripLabel2";
			resources.ApplyResources(this.toolStripLabel2, "toolStripLabel2");
			//
			// tbxGotoExpressions
			//
			this.tbxGotoExpressions.BackColor = Color.White;
			this.tbxGotoExpressions.BorderStyle = BorderStyle.None;
			resources.ApplyResources(this.tbxGotoExpressions, "tbxGotoExpressions");
			this.tbxGotoExpressions.Name = "tbxGotoExpressions";
			//
			// toolStrip1
			//
			this.toolStrip1.BackColor = Color.White;
			this.toolStrip1.GripStyle = ToolStripGripStyle.Hidden;
			this.toolStrip1.Items.AddRange(new ToolStripItem[] {
				this.toolStripLabel1});
			resources.ApplyResources(this.toolStrip1, "toolStrip1");
			this.toolStrip1.Name = "toolStrip1";
			//
			// toolStripLabel1
			//
			this.toolStripLabel1.Name = "toolStripLabel1";
			resources.ApplyResources(this.toolStripLabel1, "toolStripLabel1");
			//
			// tbxConditionExpressions
			//
			this.tbxConditionExpressions.BackColor = Color.White;
			this.tbxConditionExpressions.BorderStyle = BorderStyle.None;
			resources.ApplyResources(this.tbxConditionExpressions, "tbxConditionExpressions");
			this.tbxConditionExpressions.Name = "tbxConditionExpressions";
			//
			// toolStrip6
			//
			this.toolStrip6.BackColor = Color.White;
			this.toolStrip6.GripStyle = ToolStripGripStyle.Hidden;
			this.toolStrip6.Items.AddRange(new ToolStripItem[] {
				this.toolStripLabel3});
			resources.ApplyResources(this.toolStrip6, "toolStrip6");
			this.toolStrip6.Name = "toolStrip6";
			//
			// toolStripLabel3
			//
			this.toolStripLabel3.Name = "toolStripLabel3";
			resources.ApplyResources(this.toolStripLabel3, "toolStripLabel3");
			//
			// tlsMenu
			//
			this.tlsMenu.BackColor = Color.White;
			this.tlsMenu.GripStyle = ToolStripGripStyle.Hidden;
			this.tlsMenu.Items.AddRange(new ToolStripItem[] {
				this.btnOpenFile,
				this.btnPaste});
			resources.ApplyResources(this.tlsMenu, "tlsMenu");
			this.tlsMenu.Name = "tlsMenu";
			this.tlsMenu.TabStop = true;
			//
			// btnOpenFile
			//
			this.btnOpenFile.DisplayStyle = ToolStripItemDisplayStyle.Image;
			this.btnOpenFile.Image = PELSAVIA.Editor.Properties.Resources.f_open;
			resources.ApplyResources(this.btnOpenFile, "btnOpenFile");
			this.btnOpenFile.Name = "btnOpenFile";
			this.btnOpenFile.Click += new EventHandler(this.btnOpenFile_Click);
			//
			// btnPaste
			//
			this.btnPaste.DisplayStyle = ToolStripItemDisplayStyle.Image;
			this.btnPaste.Image = PELSAVIA.Editor.Properties.Resources.f_paste;
			resources.ApplyResources(this.btnPaste, "btnPaste");
			this.btnPaste.Name = "btnPaste";
			this.btnPaste.Click += new EventHandler(this.btnPaste_Click);
			//
			// rtbText
			//
			this.rtbText.BackColor = Color.White;
			this.rtbText.BorderStyle = BorderStyle.None;
			this.rtbText.DetectUrls = false;
			resources.ApplyResources(this.rtbText, "rtbText");
			this.rtbText.Name = "rtbText";
			//
			// toolStrip7
			//
			this.toolStrip7.BackColor = Color.White;
			this.toolStrip7.GripStyle = ToolStripGripStyle.Hidden;
			this.toolStrip7.Items.AddRange(new ToolStripItem[] {
				this.btnScan,
				this.btnHighlightActionChapterReferences,
				this.btnHighlightChapterNumbers,
				this.btnHighlightActions,
				this.btnHighlightGotoExpression,
				this.btnHighlightChapterText,
				this.btnHighlightCondition,
				this.btnRemoveHighlight,
				this.btnBuild});
			resources.ApplyResources(this.toolStrip7, "toolStrip7");
			this.toolStrip7.Name = "toolStrip7";
			this.toolStrip7.TabStop = true;
			//
			// btnScan
			//
			this.btnScan.DisplayStyle = ToolStripItemDisplayStyle.Image;
			this.btnScan.Image = PELSAVIA.Editor.Properties.Resources.f_scan;
			resources.ApplyResources(this.btnScan, "btnScan");
			this.btnScan.Name = "btnScan";
			this.btnScan.Click += new EventHandler(this.btnScan_Click);
			//
			// btnHighlightActionChapterReferences
			//
			this.btnHighlightActionChapterReferences.DisplayStyle = ToolStripItemDisplayStyle.Image;
			resources.ApplyResources(this.btnHighlightActionChapterReferences, "btnHighlightActionChapterReferences");
			this.btnHighlightActionChapterReferences.Margin = new Padding(12, 1, 0, 2);
			this.btnHighlightActionChapterReferences.Name = "btnHighlightActionChapterReferences";
			this.btnHighlightActionChapterReferences.Click += new EventHandler(this.btnHighlightActionChapterReferences_Click);
			//
			// btnHighlightChapterNumbers
			//
			this.btnHighlightChapterNumbers.DisplayStyle = ToolStripItemDisplayStyle.Image;
			resources.ApplyResources(this.btnHighlightChapterNumbers, "btnHighlightChapterNumbers");
			this.btnHighlightChapterNumbers.Name = "btnHighlightChapterNumbers";
			this.btnHighlightChapterNumbers.Click += new EventHandler(this.btnHighlightChapterNumbers_Click);
			//
			// btnHighlightActions
			//
			this.btnHighlightActions.DisplayStyle = ToolStripItemDisplayStyle.Image;
			resources.ApplyResources(this.btnHighlightActions, "btnHighlightActions");
			this.btnHighlightActions.Name = "btnHighlightActions";
			this.btnHighlightActions.Click += new EventHandler(this.btnHighlightActions_Click);
			//
			// btnHighlightGotoExpression
			//
			this.btnHighlightGotoExpression.DisplayStyle = ToolStripItemDisplayStyle.Image;
			resources.ApplyResources(this.btnHighlightGotoExpression, "btnHighlightGotoExpression");
			this.btnHighlightGotoExpression.Name = "btnHighlightGotoExpression";
			this.btnHighlightGotoExpression.Click += new EventHandler(this.btnHighlightGotoExpression_Click);
			//
			// btnHighlightChapterText
			//
			this.btnHighlightChapterText.DisplayStyle = ToolStripItemDisplayStyle.Image;
			resources.ApplyResources(this.btnHighlightChapterText, "btnHighlightChapterText");
			this.btnHighlightChapterText.Name = "btnHighlightChapterText";
			this.btnHighlightChapterText.Click += new EventHandler(this.btnHighlightChapterText_Click);
			//
			// btnHighlightCondition
			//
			this.btnHighlightCondition.DisplayStyle = ToolStripItemDisplayStyle.Image;
			resources.ApplyResources(this.btnHighlightCondition, "btnHighlightCondition");
			this.btnHighlightCondition.Name = "btnHighlightCondition";
			this.btnHighlightCondition.Click += new EventHandler(this.btnHighlightCondition_Click);
			//
			// btnRemoveHighlight
			//
			this.btnRemoveHighlight.DisplayStyle = ToolStripItemDisplayStyle.Image;
			resources.ApplyResources(this.btnRemoveHighlight, "btnRemoveHighlight");
			this.btnRemoveHighlight.Name = "btnRemoveHighlight";
			this.btnRemoveHighlight.Click += new EventHandler(this.btnRemoveHighlight_Click);
			//
			// btnBuild
			//
			this.btnBuild.DisplayStyle = ToolStripItemDisplayStyle.Image;
			this.btnBuild.Image = PELSAVIA.Editor.Properties.Resources.f_generate;
			resources.ApplyResources(this.btnBuild, "btnBuild");
			this.btnBuild.Margin = new Padding(12, 1, 0, 2);
			this.btnBuild.Name = "btnBuild";
			this.btnBuild.Click += new EventHandler(this.btnBuild_Click);
			//
			// splitContainer2
			//
			this.splitContainer2.BackColor = Color.CornflowerBlue;
			resources.ApplyResources(this.splitContainer2, "splitContainer2");
			this.splitContainer2.Name = "splitContainer2";
			this.splitContainer2.Panel1.BackColor = Color.White;
			this.splitContainer2.Panel1.Controls.Add(this.trvResult);
			this.splitContainer2.Panel2.BackColor = Color.White;
			this.splitContainer2.Panel2.Controls.Add(this.rtbResultDetails);
			this.splitContainer2.Panel2.Controls.Add(this.toolStrip3);
			//
			// trvResult
			//
			this.trvResult.BackColor = Color.White;
			resources.ApplyResources(this.trvResult, "trvResult");
			this.trvResult.Name = "trvResult";
			this.trvResult.AfterSelect += new TreeViewEventHandler(this.trvResult_AfterSelect);
			//
			// rtbResultDetails
			//
			this.rtbResultDetails.BackColor = Color.White;
			this.rtbResultDetails.BorderStyle = BorderStyle.None;
			resources.ApplyResources(this.rtbResultDetails, "rtbResultDetails");
			this.rtbResultDetails.Name = "rtbResultDetails";
			this.rtbResultDetails.ReadOnly = true;
			//
			// toolStrip3
			//
			this.toolStrip3.BackColor = Color.White;
			this.toolStrip3.GripStyle = ToolStripGripStyle.Hidden;
			this.toolStrip3.Items.AddRange(new ToolStripItem[] {
				this.lblKind,
				this.lblIdentifier});
			resources.ApplyResources(this.toolStrip3, "toolStrip3");
			this.toolStrip3.Name = "toolStrip3";
			this.toolStrip3.TabStop = true;
			//
			// lblKind
			//
			this.lblKind.Name = "lblKind";
			resources.ApplyResources(this.lblKind, "lblKind");
			//
			// lblIdentifier
			//
			this.lblIdentifier.Margin = new Padding(12, 1, 0, 2);
			this.lblIdentifier.Name = "lblIdentifier";
			resources.ApplyResources(this.lblIdentifier, "lblIdentifier");
			//
			// ofdOpen
			//
			resources.ApplyResources(this.ofdOpen, "ofdOpen");
			//
			// btnCancel
			//
			resources.ApplyResources(this.btnCancel, "btnCancel");
			this.btnCancel.DialogResult = DialogResult.Cancel;
			this.btnCancel.FlatAppearance.BorderColor = Color.FromArgb(127, 181, 236);
			this.btnCancel.FlatAppearance.BorderSize = 0;
			this.btnCancel.FlatAppearance.MouseDownBackColor = Color.LightBlue;
			this.btnCancel.FlatAppearance.MouseOverBackColor = Color.FromArgb(222, 239, 255);
			this.btnCancel.Image = PELSAVIA.Editor.Properties.Resources.f_close;
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.UseVisualStyleBackColor = false;
			//
			// btnOk
			//
			resources.ApplyResources(this.btnOk, "btnOk");
			this.btnOk.DialogResult = DialogResult.OK;
			this.btnOk.FlatAppearance.BorderColor = Color.FromArgb(127, 181, 236);
			this.btnOk.FlatAppearance.BorderSize = 0;
			this.btnOk.FlatAppearance.MouseDownBackColor = Color.LightBlue;
			this.btnOk.FlatAppearance.MouseOverBackColor = Color.FromArgb(222, 239, 255);
			this.btnOk.Image = PELSAVIA.Editor.Properties.Resources.f_check;
			this.btnOk.Name = "btnOk";
			this.btnOk.UseVisualStyleBackColor = false;
			//
			// tsbProgress
			//
			resources.ApplyResources(this.tsbProgress, "tsbProgress");
			this.tsbProgress.Name = "tsbProgress";
			//
			// lblStatus
			//
			this.lblStatus.AutoEllipsis = true;
			resources.ApplyResources(this.lblStatus, "lblStatus");
			this.lblStatus.Name = "lblStatus";
			//
			// tlpStatus
			//
			resources.ApplyResources(this.tlpStatus, "tlpStatus");
			this.tlpStatus.Controls.Add(this.tsbProgress, 0, 0);
			this.tlpStatus.Controls.Add(this.btnCancel, 3, 0);
			this.tlpStatus.Controls.Add(this.lblStatus, 1, 0);
			this.tlpStatus.Controls.Add(this.btnOk, 2, 0);
			this.tlpStatus.Name = "tlpStatus";
			//
			// ctlTitleBar
			//
			resources.ApplyResources(this.ctlTitleBar, "ctlTitleBar");
			this.ctlTitleBar.Icon = false;
			this.ctlTitleBar.Logo = ((Image)(resources.GetObject("ctlTitleBar.Logo")));
			this.ctlTitleBar.MaximizeButton = true;
			this.ctlTitleBar.MinimizeButton = true;
			this.ctlTitleBar.Name = "ctlTitleBar";
			this.ctlTitleBar.TextCentered = true;
			this.ctlTitleBar.Title = "Text scanner";
			//
			// FMTextScanner
			//
			this.AcceptButton = this.btnOk;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = AutoScaleMode.Font;
			this.BackColor = Color.White;
			this.CancelButton = this.btnCancel;
			this.Controls.Add(this.splitContainer1);
			this.Controls.Add(this.tlpStatus);
			this.Controls.Add(this.ctlTitleBar);
			this.Name = "FMTextScanner";
			this.splitContainer1.Panel1.ResumeLayout(false);
			this.splitContainer1.Panel2.ResumeLayout(false);
			((ISupportInitialize)(this.splitContainer1)).EndInit();
			this.splitContainer1.ResumeLayout(false);
			this.splitContainer4.Panel1.ResumeLayout(false);
			this.splitContainer4.Panel1.PerformLayout();
			this.splitContainer4.Panel2.ResumeLayout(false);
			this.splitContainer4.Panel2.PerformLayout();
			((ISupportInitialize)(this.splitContainer4)).EndInit();
			this.splitContainer4.ResumeLayout(false);
			this.splitContainer3.Panel1.ResumeLayout(false);
			this.splitContainer3.Panel1.PerformLayout();
			this.splitContainer3.Panel2.ResumeLayout(false);
			this.splitContainer3.Panel2.PerformLayout();
			((ISupportInitialize)(this.splitContainer3)).EndInit();
			this.splitContainer3.ResumeLayout(false);
			this.toolStrip4.ResumeLayout(false);
			this.toolStrip4.PerformLayout();
			this.toolStrip2.ResumeLayout(false);
			this.toolStrip2.PerformLayout();
			this.toolStrip1.ResumeLayout(false);
			this.toolStrip1.PerformLayout();
			this.toolStrip6.ResumeLayout(false);
			this.toolStrip6.PerformLayout();
			this.tlsMenu.ResumeLayout(false);
			this.tlsMenu.PerformLayout();
			this.toolStrip7.ResumeLayout(false);
			this.toolStrip7.PerformLayout();
			this.splitContainer2.Panel1.ResumeLayout(false);
			this.splitContainer2.Panel2.ResumeLayout(false);
			this.splitContainer2.Panel2.PerformLayout();
			((ISupportInitialize)(this.splitContainer2)).EndInit();
			this.splitContainer2.ResumeLayout(false);
			this.toolStrip3.ResumeLayout(false);
			this.toolStrip3.PerformLayout();
			((ISupportInitialize)(this.fMGenerationBindingSource)).EndInit();
			this.tlpStatus.ResumeLayout(false);
			this.tlpStatus.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
