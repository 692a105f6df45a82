/*
 * Checks how HTML with an embedded style sheet is turned into a Word document, by converting a
 * small page and asserting on the paragraphs, tables, lists and styles it produces. Import wraps
 * each test's CSS and body markup in a full page and appends it to the body of a fresh
 * WordDocument. Paragraph and TextRange then pick items out of the result by position. Each test
 * builds its own document, so no state is shared between tests.
 */
using System.Drawing;
using System.Xml;
using Syncfusion.DocIO.DLS;
using Xunit;

namespace DocumentLibrary.Tests
{
    public class HtmlImportTests
    {
        /// <summary>
        /// Places the CSS inside a style element in the head, and the markup in the body, so the
        /// converter reads both from one page. The result comes back through document.Body, which
        /// is empty beforehand.
        /// </summary>
        private static WordDocument Import(string css, string body)
        {
            WordDocument document = new WordDocument();
            IHtmlConverter converter = new HTMLConverterImpl();
            converter.AppendToBody(document.Body, "<html><head><style>" + css + "</style></head><body>" + body + "</body></html>");
            return document;
        }

        /// <summary>
        /// Casts the body item at the index, so a table or other non-paragraph at that position
        /// throws InvalidCastException rather than returning null. Tests also pass table cells
        /// here, since those hold their own body items.
        /// </summary>
        private static WParagraph Paragraph(BodyItemCollection body, int index)
        {
            return (WParagraph)body[index];
        }

        /// <summary>
        /// Child entity 0 of a paragraph is its first run. Breaks also take a slot, so a run after
        /// a br sits one index further on.
        /// </summary>
        private static WTextRange TextRange(WParagraph paragraph, int index)
        {
            return (WTextRange)paragraph.ChildEntities[index];
        }

        [Fact]
        public void ClassRuleBecomesTheParagraphStyle()
        {
            WordDocument document = Import(".note {font-weight: bold; margin-left: 20pt}", "<p class=\"note\">x</p>");

            IWParagraphStyle style = Paragraph(document.Body, 0).ParaStyle;
            Assert.Equal("note", style.Name);
            Assert.True(style.CharacterFormat.Bold);
            Assert.Equal(20f, style.ParagraphFormat.LeftIndent);
        }

        /// <summary>
        /// With no class, a p element rule is stored on the "Normal (Web)" style rather than on
        /// "Normal".
        /// </summary>
        [Fact]
        public void ElementRuleLandsOnNormalWeb()
        {
            WordDocument document = Import("p {color: red; text-align: center}", "<p>x</p>");

            IWParagraphStyle style = Paragraph(document.Body, 0).ParaStyle;
            Assert.Equal("Normal (Web)", style.Name);
            Assert.Equal(Color.Red.ToArgb(), style.CharacterFormat.TextColor.ToArgb());
            Assert.Equal(HorizontalAlignment.Center, style.ParagraphFormat.HorizontalAlignment);
        }

        /// <summary>
        /// The id selector counts as (1,0,0) and span.a as (0,1,1), so blue wins even though the
        /// red rule comes later in the sheet.
        /// </summary>
        [Fact]
        public void MoreSpecificSelectorWinsWhateverItsOrder()
        {
            WordDocument document = Import("#x {color: blue} span.a {color: red}", "<p><span id=\"x\" class=\"a\">x</span></p>");

            Assert.Equal(Color.Blue.ToArgb(), TextRange(Paragraph(document.Body, 0), 0).CharacterFormat.TextColor.ToArgb());
        }

        /// <summary>
        /// The p rule is less specific than #x, but its !important flag still lets red override
        /// blue.
        /// </summary>
        [Fact]
        public void ImportantValueWinsOverAnIdRule()
        {
            WordDocument document = Import("#x {color: blue} p {color: red !important}", "<p id=\"x\">x</p>");

            Assert.Equal(Color.Red.ToArgb(), TextRange(Paragraph(document.Body, 0), 0).CharacterFormat.TextColor.ToArgb());
        }

        /// <summary>
        /// "p.big" must match both the element and the class, and "div .warn" only matches a .warn
        /// that has a div ancestor. Paragraphs that no rule matches, here b and d, keep the plain
        /// "Normal" style.
        /// </summary>
        [Fact]
        public void CompoundAndDescendantRulesReachOnlyTheirParagraphs()
        {
            WordDocument document = Import("p.big {font-size: 20pt} div .warn {color: red}",
                "<p class=\"big\">a</p><p>b</p><div><p class=\"warn\">c</p></div><p class=\"warn\">d</p>");

            Assert.Equal(20f, Paragraph(document.Body, 0).ParaStyle.CharacterFormat.FontSize);
            Assert.Equal("Normal", Paragraph(document.Body, 1).ParaStyle.Name);
            Assert.Equal(Color.Red.ToArgb(), Paragraph(document.Body, 2).ParaStyle.CharacterFormat.TextColor.ToArgb());
            Assert.Equal("Normal", Paragraph(document.Body, 3).ParaStyle.Name);

            // A character style of the class's name, made for an earlier span, is not the paragraph's.
            document = Import("span.warn {font-weight: bold} div .warn {color: red}", "<p><span class=\"warn\">s</span></p><div><p class=\"warn\">c</p></div>");

            Assert.Equal(Color.Red.ToArgb(), Paragraph(document.Body, 1).ParaStyle.CharacterFormat.TextColor.ToArgb());
        }

        /// <summary>
        /// The span splits the text into three runs, "a ", "b" and " c". Only the middle run
        /// carries the class's character style.
        /// </summary>
        [Fact]
        public void ClassRuleOnSpanGivesItsTextACharacterStyle()
        {
            WordDocument document = Import(".hl {color: green}", "<p>a <span class=\"hl\">b</span> c</p>");

            WParagraph paragraph = Paragraph(document.Body, 0);
            Assert.Equal("a b c", paragraph.Text);
            Assert.Null(TextRange(paragraph, 0).CharacterStyle);
            Assert.Equal(Color.Green.ToArgb(), TextRange(paragraph, 1).CharacterStyle.CharacterFormat.TextColor.ToArgb());
            Assert.Null(TextRange(paragraph, 2).CharacterStyle);
        }

        [Fact]
        public void ElementRuleOnHeadingLandsOnItsStyle()
        {
            WordDocument document = Import("h1 {color: navy}", "<h1>t</h1><p>x</p>");

            Assert.Equal("Heading 1", Paragraph(document.Body, 0).ParaStyle.Name);
            Assert.Equal(Color.Navy.ToArgb(), Paragraph(document.Body, 0).ParaStyle.CharacterFormat.TextColor.ToArgb());
            // The h1 rule must not leak onto the following p, whose colour stays empty.
            Assert.True(Paragraph(document.Body, 1).ParaStyle.CharacterFormat.TextColor.IsEmpty);
        }

        /// <summary>
        /// Margins add up through nesting, so 30pt from the div plus 20pt from the paragraph gives
        /// a left indent of 50.
        /// </summary>
        [Fact]
        public void DivMarginIsAddedToTheParagraphIndent()
        {
            WordDocument document = Import(".box {margin-left: 30pt} .note {margin-left: 20pt}",
                "<div class=\"box\"><p class=\"note\">x</p></div>");

            Assert.Equal(50f, Paragraph(document.Body, 0).ParagraphFormat.LeftIndent);
        }

        /// <summary>
        /// Whitespace around the p makes no extra paragraphs. Inside it, "  a \n b" collapses to "a
        /// b", and the three spaces after the br are dropped as a line start, leaving "c".
        /// </summary>
        [Fact]
        public void SpacesAtLineStartAreDroppedAndRunsCollapsed()
        {
            WordDocument document = Import("", "\n  <p>  a \n b<br/>   c</p>\n  ");

            Assert.Single(document.Body);
            WParagraph paragraph = Paragraph(document.Body, 0);
            Assert.Equal("a b", TextRange(paragraph, 0).Text);
            Assert.Equal(EntityType.Break, paragraph.ChildEntities[1].EntityType);
            Assert.Equal("c", TextRange(paragraph, 2).Text);
        }

        /// <summary>
        /// The grouped selector "h1, p &gt; b" and the compound "p#x.y" leave no colour on the
        /// elements they name. The hyphen is removed from "my-class", giving the style "myclass".
        /// "normal" is stored as "normal0". After the stray "junk }", no style named late exists.
        /// </summary>
        [Fact]
        public void StyleSheetEdgeCases()
        {
            WordDocument document = Import("h1, p > b {color: red} p#x.y {color: red} .my-class {color: red} .normal {color: red} junk } .late {color: red}",
                "<h1>t</h1><p id=\"x\" class=\"y\">x</p>");

            Assert.True(Paragraph(document.Body, 0).ParaStyle.CharacterFormat.TextColor.IsEmpty);
            Assert.True(TextRange(Paragraph(document.Body, 1), 0).CharacterFormat.TextColor.IsEmpty);
            Assert.IsAssignableFrom<IWParagraphStyle>(document.Styles.FindByName("myclass"));
            Assert.IsAssignableFrom<IWParagraphStyle>(document.Styles.FindByName("normal0"));
            Assert.Null(document.Styles.FindByName("late"));
        }

        /// <summary>
        /// At 0.75pt per px, 16px gives 12pt. The unknown property "colour" and the unreadable
        /// colour "nonsense" are ignored. The em margin leaves the indent at 0. The bold that
        /// follows these is still applied.
        /// </summary>
        [Fact]
        public void DeclarationsSkipWhatTheyCannotRead()
        {
            WordDocument document = Import(".a {font-size: 16px; colour: red; color: nonsense; margin-left: 1em; font-weight: bold}", "");

            IWParagraphStyle style = (IWParagraphStyle)document.Styles.FindByName("a");
            Assert.Equal(12f, style.CharacterFormat.FontSize);
            Assert.True(style.CharacterFormat.TextColor.IsEmpty);
            Assert.Equal(0f, style.ParagraphFormat.LeftIndent);
            Assert.True(style.CharacterFormat.Bold);
        }

        /// <summary>
        /// The markup is parsed as XML, so a closing tag that doesn't match its opening tag
        /// surfaces as XmlException.
        /// </summary>
        [Fact]
        public void MalformedXhtmlReachesTheCaller()
        {
            Assert.Throws<XmlException>(() => Import("", "<p>x</b>"));
        }

        /// <summary>
        /// The head row's 30px becomes 22.5pt, and the unclassed second row keeps a height of 0.
        /// Only cells with class num get the yellow shading, middle alignment and bold text. The
        /// inner table becomes the first body item of its cell. The p after the table is the
        /// document's second and last body item.
        /// </summary>
        [Fact]
        public void TableRulesReachTheirTableRowsAndCells()
        {
            WordDocument document = Import(
                "table.grid {background-color: #eeeeee; width: 300pt} tr.head {height: 30px} td.num {background-color: yellow; vertical-align: middle; font-weight: bold}",
                "<table class=\"grid\"><tr class=\"head\"><td>a</td><td class=\"num\">1</td></tr>" +
                "<tr><td><table><tr><td>n</td></tr></table></td><td class=\"num\">2</td></tr></table><p>after</p>");

            WTable table = (WTable)document.Body[0];
            Assert.Equal(300f, table.TableFormat.Width);
            Assert.Equal(0xEE, table.TableFormat.BackColor.R);
            Assert.Equal(22.5f, table.Rows[0].RowFormat.Height);
            Assert.Equal(0f, table.Rows[1].RowFormat.Height);
            WTableCell plainCell = table.Rows[0].Cells[0];
            WTableCell numCell = table.Rows[1].Cells[1];
            Assert.True(plainCell.CellFormat.BackColor.IsEmpty);
            Assert.False(TextRange(Paragraph(plainCell, 0), 0).CharacterFormat.Bold);
            Assert.Equal(Color.Yellow.ToArgb(), numCell.CellFormat.BackColor.ToArgb());
            Assert.Equal(VerticalAlignment.Middle, numCell.CellFormat.VerticalAlignment);
            Assert.True(Paragraph(numCell, 0).IsInCell);
            Assert.True(TextRange(Paragraph(numCell, 0), 0).CharacterFormat.Bold);
            WTable nestedTable = (WTable)table.Rows[1].Cells[0][0];
            Assert.Equal("n", Paragraph(nestedTable.Rows[0].Cells[0], 0).Text);
            Assert.Equal(2, document.Body.Count);
            Assert.Equal("after", Paragraph(document.Body, 1).Text);
        }

        /// <summary>
        /// start="iv" is read as a roman numeral, giving 4. Items of one ol report the same
        /// ListFormat instance. The ul nested in an li becomes a bulleted level 1 that is indented
        /// further than level 0. The second ol restarts at its own start of 3.
        /// </summary>
        [Fact]
        public void ListsCarryTheirListLevelIndentAndStart()
        {
            WordDocument document = Import("", "<ol start=\"iv\"><li>a</li><li>b<ul><li>c</li></ul></li></ol><ol start=\"3\"><li>d</li></ol>");

            WListFormat first = Paragraph(document.Body, 0).ListFormat;
            Assert.Same(first, Paragraph(document.Body, 1).ListFormat);
            Assert.Equal(ListType.Numbered, first.ListType);
            Assert.Equal(0, first.ListLevelNumber);
            Assert.Equal(4, first.StartAt);
            WParagraph nested = Paragraph(document.Body, 2);
            Assert.Equal(ListType.Bulleted, nested.ListFormat.ListType);
            Assert.Equal(1, nested.ListFormat.ListLevelNumber);
            Assert.True(nested.ParagraphFormat.LeftIndent > Paragraph(document.Body, 0).ParagraphFormat.LeftIndent);
            Assert.Equal(3, Paragraph(document.Body, 3).ListFormat.StartAt);
        }
    }
}
