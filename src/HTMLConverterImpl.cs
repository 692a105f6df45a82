/*
 * Turns CSS from an HTML style block into style items, then applies them to the document model as
 * paragraph styles, character styles and text, row and cell formatting. ParseCssStyle splits the
 * stylesheet into rules. Each selector is classified with a specificity triple and stored in
 * CSSStyle, and class selectors get document paragraph styles. During conversion,
 * GetMatchingCssSelectors collects the items that match a node and sorts them by rising
 * specificity. ApplyCssSelectorStyles then sends them through ApplyCssStyleItemToFormats, a normal
 * pass followed by an important pass. The fields m_userStyle, m_userCharacterStyle and
 * m_currParagraph carry the chosen styles between these calls. Init builds the stacks and key map
 * before conversion, and Close releases them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Syncfusion.DocIO.DLS.XML;
using Syncfusion.DocIO.DLS.Convertors;
namespace Syncfusion.DocIO.DLS
{
    internal partial class HTMLConverterImpl : IHtmlConverter
    {
        #region Methods

        /// <summary>
        /// Reads the numeral from right to left. A digit smaller than the digit to its right is
        /// subtracted; any other digit is added. Example "XIV": V adds 5, then I (1 &lt; 5)
        /// subtracts to give 4, then X (10 &gt; 1) adds to give 14. An empty string gives 0.
        /// </summary>
        private int RomanToArabic(string numberStr)
        {
            // Uppercasing lets lowercase numerals such as "xiv" match the uppercase letter tests
            // below.
            numberStr = numberStr.ToUpper();
            char[] chars = numberStr.ToCharArray();
            int result = 0;
            int prevDigitValue = 0;
            int curDigitValue = 0;
            int length = chars.Length;
            for (int i = length - 1; i >= 0; i--)
            {
                if (chars[i] == 'M')
                    curDigitValue = 1000;
                else if (chars[i] == 'D')
                    curDigitValue = 500;
                else if (chars[i] == 'C')
                    curDigitValue = 100;
                else if (chars[i] == 'L')
                    curDigitValue = 50;
                else if (chars[i] == 'X')
                    curDigitValue = 10;
                else if (chars[i] == 'V')
                    curDigitValue = 5;
                else if (chars[i] == 'I')
                    curDigitValue = 1;
                else
                {
                    // Any character outside the seven Roman letters is worth 0. Because
                    // prevDigitValue then becomes 0, the next digit to its left is always added.
                    // Example "IAV" gives 6, not 4.
                    curDigitValue = 0;
                }

                if (prevDigitValue > curDigitValue)
                {
                    result -= curDigitValue;
                }
                else
                {
                    result += curDigitValue;
                }

                prevDigitValue = curDigitValue;
            }

            return result;
        }

        /// <summary>
        /// Prepares per-conversion state. The three list level counters start at -1 and the list
        /// count at 0. Empty stacks are created for text formats, nested body item collections,
        /// nested tables and the table, row, parent row and cell style flags. The map from CSS
        /// text-format keys to character-format keys is also built here.
        /// </summary>
        private void Init()
        {
            this.m_curListLevel = -1;
            this.lastUsedLevelNo = -1;
            this.lastSkippedLevelNo = -1;
            this.listCount = 0;
            this.m_styleStack = new Stack<TextFormat>();
            this.m_nestedBodyItems = new Stack<BodyItemCollection>();
            this.m_nestedTable = new Stack<WTable>();
            this.m_stackTableStyle = new Stack<bool>();
            this.m_stackRowStyle = new Stack<bool>();
            this.m_stackParentRowStyle = new Stack<bool>();
            this.m_stackCellStyle = new Stack<bool>();
            m_listLeftIndentStack = new Stack<float>();
            m_listLevelNo = new List<int>();
            // Each entry pairs a CSS text-format key (left) with a character-format key (right).
            // Seven pairs use named constants and seven use numeric literals, and all of them have
            // the same shape.
            this.charFormatAndTextFormatMap = new Dictionary<int, int>()
            {
            //htmlFlag,styleFlag
            { (int)CSSStyleItem.TextFormatKey.Bold, WCharacterFormat.BoldKey },
            { (int)CSSStyleItem.TextFormatKey.Italic, WCharacterFormat.ItalicKey },
            { (int)CSSStyleItem.TextFormatKey.FontSize, WCharacterFormat.FontSizeKey },
            { (int)CSSStyleItem.TextFormatKey.Underline, WCharacterFormat.UnderlineKey },
            { (int)CSSStyleItem.TextFormatKey.BackgroundColor, WCharacterFormat.TextBackgroundColorKey },
            { (int)CSSStyleItem.TextFormatKey.FontColor, WCharacterFormat.TextColorKey },
            { (int)CSSStyleItem.TextFormatKey.FontFamily, WCharacterFormat.FontNameKey },
            { 10,16},
{58,31},
{9,7},
{73,29},
{18,19},
{55,24},
{53,23}
            };
            // The list stack and LFO stack are left null here, unlike the other stacks, which are
            // created above.
            m_listStack = null;
            this.m_lfoStack = null;
        }

        /// <summary>
        /// Releases converter state. Objects that have their own Close are closed, collections are
        /// cleared, and every field is set to null. Each step is guarded by a null check, so Close
        /// can run after a partial setup or a second time. Afterwards the stacks are null until
        /// Init recreates them.
        /// </summary>
        internal void Close()
        {
            if (this.rootNode != null)
            {
                this.rootNode.Close();
                this.rootNode = null;
            }
            if (this.tableGrid != null)
            {
                this.tableGrid.Close();
                this.tableGrid = null;
            }
            if (this.m_CSSStyle != null)
            {
                m_CSSStyle.Close();
                m_CSSStyle = null;
            }
            if (this.currDivFormat != null)
            {
                currDivFormat.Close();
                currDivFormat = null;
            }
            // The XML document reference is only dropped; no close or clear call is made on it.
            if (m_xmlDoc != null)
            {
                m_xmlDoc = null;
            }
            if (m_fieldStack != null)
            {
                m_fieldStack.Clear();
                m_fieldStack = null;
            }
            if (m_styleStack != null)
            {
                m_styleStack.Clear();
                m_styleStack = null;
            }
            if (m_nestedBodyItems != null)
            {
                m_nestedBodyItems.Clear();
                m_nestedBodyItems = null;
            }
            if (m_nestedTable != null)
            {
                m_nestedTable.Clear();
                m_nestedTable = null;
            }
            if (m_listStack != null)
            {
                m_listStack.Clear();
                m_listStack = null;
            }
            if (m_lfoStack != null)
            {
                m_lfoStack.Clear();
                m_lfoStack = null;
            }
            if (m_stackTableStyle != null)
            {
                m_stackTableStyle.Clear();
                m_stackTableStyle = null;
            }
            if (m_stackRowStyle != null)
            {
                m_stackRowStyle.Clear();
                m_stackRowStyle = null;
            }
            if (m_stackParentRowStyle != null)
            {
                m_stackParentRowStyle.Clear();
                m_stackParentRowStyle = null;
            }
            if (m_stackCellStyle != null)
            {
                m_stackCellStyle.Clear();
                m_stackCellStyle = null;
            }
            if (m_listLeftIndentStack != null)
            {
                m_listLeftIndentStack.Clear();
                m_listLeftIndentStack = null;
            }
            if (m_listLevelNo != null)
            {
                m_listLevelNo.Clear();
                m_listLevelNo = null;
            }

            if(bookmarkStartNames != null)
            {
                this.bookmarkStartNames.Clear();
                this.bookmarkStartNames = null;
            }

            if(bookmarkEndNames != null)
            {
                this.bookmarkEndNames.Clear();
                this.bookmarkEndNames = null;
            }
            if (charFormatAndTextFormatMap != null)
            {
                this.charFormatAndTextFormatMap.Clear();
                this.charFormatAndTextFormatMap = null;
            }
            // The default format object is closed as well, so it is not reused after this call.
            if (s_defFormat != null)
            {
                s_defFormat.Close();
                s_defFormat = null;
            }
            if (m_selectorTypeNames != null)
            {
                m_selectorTypeNames = null;
            }
        }

        /// <summary>
        /// Removes leading whitespace from a text run only when StartsWithExt finds a leading space
        /// and the text would open a line. That is the case when the paragraph's last child is a
        /// break, or when the paragraph has no text yet. Example: " Hello" added to an empty
        /// paragraph becomes "Hello", but added after "Hi" it stays " Hello".
        /// </summary>
        private string RemoveWhiteSpacesAtParagraphBegin(string text, WParagraph CurrentPara)
        {
            if (StartsWithExt(text, " "))
            {
                // LastItem is checked for null first, because an empty paragraph has no last child
                // to inspect.
                if (CurrentPara.ChildEntities.LastItem != null &&
                    CurrentPara.ChildEntities.LastItem.EntityType == EntityType.Break)
                {
                    text = text.TrimStart();
                }
                else if (CurrentPara.Text == "" || CurrentPara.Text == null)
                {
                    // TrimStart removes every leading whitespace character, including tabs and
                    // line breaks, not just the first space.
                    text = text.TrimStart();
                }
            }
            
            return text;
        }

        /// <summary>
        /// Fills CSSStyle from the text of a style node. The text is split on '}' into rules and
        /// each rule on '{' into selector list and declarations. Each comma-separated selector is
        /// classified, merged into an existing item of the same name and type or added as a new
        /// one, and given its declarations. CreateParagraphStyleForCSSClassSelector runs at the end
        /// even when the text is empty.
        /// </summary>
        private void ParseCssStyle(HtmlNode node)
        {
            string cssString = node.GetInnerText();
            char[] styleSeparator = new char[] { '}' };

            if (cssString != String.Empty)
            {
                // Lowercasing applies to the whole stylesheet, so both selector names and
                // declaration values reach the later steps in lowercase.
                cssString = cssString.ToLower().Trim();
                //Spliting the selector and rules
                var styleElements = cssString.Split(styleSeparator, StringSplitOptions.RemoveEmptyEntries);

                foreach (string cssStyle in styleElements)
                {
                    // Example: "p { color: red" gives ["p ", " color: red"]. Only the first two
                    // parts are used, so text after a second '{' in the same rule is ignored.
                    string[] cssStyleArray = cssStyle.Split('{');
                    // Stop parsing on invalid format
                    if(cssStyleArray.Length < 2)
                    {
                        // break ends the whole loop, not just this rule. In "p{a:b} junk } q{c:d}"
                        // the piece " junk " has no '{', so the q rule is never read.
                        break;
                    }
                    
                    // Both parts are trimmed, so the selector tests below and
                    // ParseCSSTextFormatValue see no surrounding whitespace.
                    cssStyleArray[0] = cssStyleArray[0].Trim();
                    cssStyleArray[1] = cssStyleArray[1].Trim();
                    //Important: Selector based on class, tag, id, tag.class, tag#id
                    if (!cssStyleArray[0].Contains("*") && !cssStyleArray[0].Contains(">") && !cssStyleArray[0].Contains("+") && !cssStyleArray[0].Contains("~") && !String.IsNullOrEmpty(cssStyleArray[0]))
                    {
                        //Spliting the selector elements
                        var selectorElements = cssStyleArray[0].Split(',');
                        // Each comma-separated selector becomes its own item but shares the same
                        // declaration text. Example: "h1, .note" yields an element item and a
                        // class item. Selectors containing '*', '>', '+' or '~' never reach this
                        // loop.
                        foreach (string selector in selectorElements)
                        {
                            // The trimmed selector goes through the m_removeSpaces pattern with a
                            // single space as the replacement. This matters because the classifier
                            // splits on single spaces.
                            string selectorName = m_removeSpaces.Replace(selector.Trim(), " ");
                            // The classifier replaces this array with its own new one, so the
                            // counts always start from zero.
                            int[] specificity = new int[3];
                            CSSStyleItem.CssStyleType selectorType = GetCssSelectorTypeWithSpecificity(selectorName, ref specificity);
                            // Selectors the classifier rejects are skipped. Example: "a.b#c" mixes
                            // class and id in one part.
                            if (selectorType == CSSStyleItem.CssStyleType.None)
                                continue;
                            switch (selectorType)
                            {
                                // Plain class and id names lose their leading marker, so ".note"
                                // is stored as "note". Compound and descendant names keep their
                                // full text, such as "p.note".
                                case CSSStyleItem.CssStyleType.ClassSelector:
                                case CSSStyleItem.CssStyleType.IdSelector:
                                    selectorName = selectorName.Substring(1);
                                    break;
                            }

                            // Reusing an existing item lets repeated rules for one selector add to
                            // the same item. Its specificity is overwritten with the latest value.
                            CSSStyleItem styleItem = this.CSSStyle.GetCSSStyleItem(selectorName, selectorType);
                            if (styleItem == null)
                            {
                                styleItem = new CSSStyleItem();
                                this.CSSStyle.AddCSSStyleItem(styleItem, selectorName, selectorType);
                            }
                            styleItem.StyleName = selectorName;
                            styleItem.StyleType = selectorType;
                            styleItem.Specificity = specificity;

                            // The declaration block is parsed into this item's properties,
                            // including any important ones.
                            ParseCSSTextFormatValue(cssStyleArray[1], styleItem);
                        }
                    }
                }
            }
            //Based on this hashKeyCollection of CSSStyle create paragraph styles for class selectors
            //Because those styles are used when user apply css class in document element
            //Create the paragraph style only if need.
            CreateParagraphStyleForCSSClassSelector();
        }

        /// <summary>
        /// Gets the type of the css selector as well as its specificity.
        /// </summary>
        /// <param name="selector">css style selector.</param>
        /// <param name="specificity">The specificity.</param>
        /// <returns>css selector type.</returns>
        /// <remarks>
        /// A universal element has no specificity and cannot be combined with any tag type selector.
        /// Also, there is no support for ID and class/tag compound selectors.
        /// </remarks>
        private CSSStyleItem.CssStyleType GetCssSelectorTypeWithSpecificity(String selector,
                               ref int[] specificity)
        {
            // The selector is split on single spaces. One part is classified as class, id,
            // compound or element; several parts make a descendant selector. Specificity is [ids,
            // classes, elements]. Examples: "#main" gives IdSelector [1,0,0]; "p.note" gives
            // CompoundSelector [0,1,1]; "div .note" gives DescendantSelector [0,1,1].
            String[] selectorElements = selector.Split(' ');
            // A fresh zeroed array replaces the caller's array, which is why the parameter is
            // passed by ref.
            specificity = new int[3];
            if (selectorElements.Length == 1)
            {
                //single selector
                String sel = selectorElements[0];
                // A '.' or '#' anywhere in the part counts, so "p.note" is treated as a
                // class-bearing part.
                bool hasClass = sel.Contains(".");
                bool hasID = sel.Contains("#");
                // it must be compound selector logically can be other but not in case of specificity      
                if (hasClass && !hasID)
                    return ParseSelectorComponent(sel, true, ref specificity);
                else if (hasID && !hasClass)
                    return ParseSelectorComponent(sel, false, ref specificity);
                //ID and class compound selector not possible
                else if (!(hasClass && hasID))
                {
                    // A bare tag such as "p" counts one element, giving [0,0,1].
                    specificity[2] += 1;
                    return CSSStyleItem.CssStyleType.ElementSelector;
                }
            }
            else
            {
                //descendant and compound selector
                CSSStyleItem.CssStyleType selectorType = CSSStyleItem.CssStyleType.DescendantSelector;
                // Each part adds to the same specificity array. Example: "div p.note" gives div
                // [0,0,1], then p.note adds [0,1,1], for a total of [0,1,2].
                foreach (String sel in selectorElements)
                {
                    bool hasClass = sel.Contains(".");
                    bool hasID = sel.Contains("#");
                    //no compound selector
                    //ID and Class compound selector not possible
                    if ((hasClass && hasID) || selectorType == CSSStyleItem.CssStyleType.ElementSelector)
                    {
                        // One part that has both '.' and '#', as in "div a.b#c", makes the whole
                        // selector None with zero specificity.
                        specificity[0] = specificity[1] = specificity[2] = 0;
                        return CSSStyleItem.CssStyleType.None;
                    }
                    if (hasClass && !hasID)
                        selectorType = ParseSelectorComponent(sel, true, ref specificity);
                    else if (hasID && !hasClass)
                        selectorType = ParseSelectorComponent(sel, false, ref specificity);
                    else
                        specificity[2] += 1;
                }
                // The result is always DescendantSelector once the loop ends. The per-part types
                // are used only for the test at the top of the loop.
                return CSSStyleItem.CssStyleType.DescendantSelector;
            }
            //none
            specificity[0] = specificity[1] = specificity[2] = 0;
            return CSSStyleItem.CssStyleType.None;
        }
        /// <summary>
        /// Parses the selector component.
        /// </summary>
        /// <param name="selectorComponent">The selector component.</param>
        /// <param name="specificity">The specificity.</param>
        /// <returns>The css selector type.</returns>
        /// <remarks>
        /// A universal element has no specificity and cannot be combined with any tag type selector.
        /// Also, there is no support for ID and class/tag compound selectors.
        /// </remarks>
        private CSSStyleItem.CssStyleType ParseSelectorComponent(String selectorComponent,
                               bool isClassSelector, ref int[] specificity)
        {
            CSSStyleItem.CssStyleType cssStyleType;
            // Splits on the marker character. The part is a plain class or id only when it splits
            // into exactly two pieces with an empty first piece, that is, it starts with the
            // single marker. ".note" gives ["", "note"], a class with +1 class count. "p.note"
            // gives ["p", "note"], a compound with +1 class and +1 element. ".a.b" has three
            // pieces, so it is compound too.
            String[] selectorNames = isClassSelector ? selectorComponent.Split('.') : selectorComponent.Split('#');
            bool isCompoundType = !(selectorNames.Length == 2 && String.IsNullOrEmpty(selectorNames[0]));
            if (isClassSelector)
            {
                //class selector
                specificity[1] += 1;
                if (isCompoundType)
                    specificity[2] += 1;

                if (isCompoundType)
                    cssStyleType = CSSStyleItem.CssStyleType.CompoundSelector;
                else
                    cssStyleType = CSSStyleItem.CssStyleType.ClassSelector;
            }
            else if (!isClassSelector)
            {
                //ID selector
                specificity[0] += 1;
                // For ids the same rule applies. "#main" gives IdSelector with +1 id count, while
                // "div#main" is compound with +1 id and +1 element. Counts are added to the
                // existing array, so descendant parts accumulate.
                if (isCompoundType)
                    specificity[2] += 1;

                if (isCompoundType)
                    cssStyleType = CSSStyleItem.CssStyleType.CompoundSelector;
                else
                    cssStyleType = CSSStyleItem.CssStyleType.IdSelector;
            }
            else
            {
                //none
                specificity[0] = specificity[1] = specificity[2] = 0;
                cssStyleType = CSSStyleItem.CssStyleType.None;
            }
            return cssStyleType;
        }
		/// <summary>
        /// Applies the css selector styles of a html tag.
        /// </summary>
        /// <param name="htmlNode">An html tag of type htmlNode.</param>
        /// <param name="textFormat">Text format for reading any character formatting properties such as font name, font size etc.</param>
        /// <param name="rowFormat">Used to store any table row formatting properties.</param>
        /// <param name="spanHelper">Used for creating new objects when span elements are processed after tables.</param>
        /// <param name="cellFormat">Used to store any table cell formatting properties.</param>       
        private void ApplyCssSelectorStyles(HtmlNode htmlNode, TextFormat textFormat, RowFormat rowFormat, SpanHelper spanHelper, CellFormat cellFormat)
        {
            // The list is already sorted by rising specificity. Null means there are no stylesheet
            // rules or no rule matched, and then nothing is applied.
            List<CSSStyleItem> cssStyleItems = GetMatchingCssSelectors(htmlNode);

            if (cssStyleItems == null)
                return;

            string descendentClassToApply = null;
            bool hasImportant = false;
			//* For important style, should check if there are any important properties in matching CSS items
            foreach (CSSStyleItem styleItem in cssStyleItems)
            {
                // This look-ahead pass only records two things: the name of the first class
                // selector item, and whether any matched item has important properties. It stops
                // once both are known. Both values steer how ApplyCssStyleItemToFormats builds
                // styles.
                if (descendentClassToApply == null && styleItem.StyleType == CSSStyleItem.CssStyleType.ClassSelector)
                    descendentClassToApply = styleItem.StyleName;

                if (!hasImportant && styleItem.ImportantPropertiesHash.Count != 0)
                    hasImportant = true;
                if (descendentClassToApply != null && hasImportant)
                    break;
            }

            int count = 0;
            bool isDescendentStyleCreate = false;
            // This is the normal pass, in specificity order. count tracks the position so the last
            // item can be recognised.
            foreach (CSSStyleItem styleItem in cssStyleItems)
            {
                count++;
                // The class name is cleared when the class selector item itself is reached. Only
                // descendant items sorted before it receive the name for building a class-based
                // style.
                if (styleItem.StyleType == CSSStyleItem.CssStyleType.ClassSelector)
                    descendentClassToApply = null;
                if (styleItem != null)
                {
                    bool isTextFormat = false;
                    // isTextFormat is set only for the last item, and only when it is a compound
                    // selector with a class whose extracted name is an existing paragraph style.
                    // Example: a trailing "p.note" when paragraph style "note" exists. In that
                    // case the style-creation branch is skipped and the properties go to the text
                    // format.
                    if (count == cssStyleItems.Count && styleItem.StyleType == CSSStyleItem.CssStyleType.CompoundSelector &&
                       styleItem.StyleName.Contains(".") && m_bodyItems.Document.Styles.FindByName(ExtractClassName(styleItem.StyleName)) is IWParagraphStyle)
                    {
                        isTextFormat = true;
                    }
                    this.ApplyCssStyleItemToFormats(htmlNode, textFormat, styleItem, rowFormat, spanHelper, cellFormat, false, hasImportant, isTextFormat, descendentClassToApply, ref isDescendentStyleCreate);
                }
            }

            // This is the important pass. It runs after every normal property is applied, with
            // hasImportant and isTextFormat false and no class name, so style creation is not
            // repeated.
            foreach (CSSStyleItem styleItem in cssStyleItems)
            {
                if (styleItem != null)
                    this.ApplyCssStyleItemToFormats(htmlNode, textFormat, styleItem, rowFormat, spanHelper, cellFormat, true, false, false, null, ref isDescendentStyleCreate);
            }
            // Div margins are applied to the chosen user style unless the node is in a div, the
            // current paragraph is in a table cell, and NodeIsInDiv is false. The condition is the
            // negation of all three holding together.
            if (m_userStyle != null && currDivFormat != null)
            {
                if (!m_bIsInDiv || m_currParagraph == null || !m_currParagraph.IsInCell || NodeIsInDiv(htmlNode))
                {
                    AdjustParagraphMarginsWithinDiv(htmlNode, m_userStyle);
                }
            }
        }

        /// <summary>
        /// Passes the style's left and right indents and its after and before spacing to the margin
        /// helpers. The flag is true for right indent and for after spacing, and false for their
        /// counterparts.
        /// </summary>
        private void AdjustParagraphMarginsWithinDiv(HtmlNode node, IWParagraphStyle paragraphStyle)
        {
            WParagraphFormat paraFormat = paragraphStyle.ParagraphFormat;
            ApplyLeftAndRightMargin(node, paraFormat.LeftIndent, false);
            ApplyLeftAndRightMargin(node, paraFormat.RightIndent, true);

            ApplyTopAndBottomMargin(node, paraFormat.AfterSpacing, true);
            ApplyTopAndBottomMargin(node, paraFormat.BeforeSpacing, false);
        }

        /// <summary>
        /// Handles one matched item. For p and span nodes in the normal pass, an item that has
        /// document styles, any important matches, or a class compound with a current paragraph is
        /// turned into a paragraph or character style, and the method returns. Otherwise a
        /// descendant item with a class name picks or creates a paragraph style, or the properties
        /// go to the text format. Non-element items then also feed the row and cell formats.
        /// isDescendentStyleCreate is shared across the calls for one node.
        /// </summary>
        private void ApplyCssStyleItemToFormats(HtmlNode htmlNode, TextFormat textFormat, CSSStyleItem styleItem, RowFormat rowFormat, SpanHelper spanHelper, CellFormat cellFormat, bool isImportantSelector, bool hasImportant, bool isTextFormat, string classSelectorName, ref bool isDescendentStyleCreate)
        {
            if (styleItem == null)
                return;
			// Element rules on p are skipped in the normal pass. GetMatchingCssSelectors has
			// already applied them to the paragraph's style, and only their important pass
			// continues here.
			if (htmlNode.HTMLTag.TagName == "p" && styleItem.StyleType == CSSStyleItem.CssStyleType.ElementSelector && !isImportantSelector)
                return;
            if (!isTextFormat)
            {
                // The style path is taken when the item is already mapped to document styles, when
                // any matched item carries important properties, or when a class compound is being
                // applied to an open paragraph.
                if (styleItem.DocumentStyleName.Count > 0 || hasImportant || (styleItem.StyleName.Contains(".") && styleItem.StyleType == CSSStyleItem.CssStyleType.CompoundSelector && m_currParagraph != null))
                {
					if (!isImportantSelector)
                    {
                        if (htmlNode.HTMLTag.TagName == "p")
                        {
                            // Styles recorded for this item are reused rather than created again.
                            if (styleItem.DocumentStyleName.Count > 0)
                            {
                                foreach (KeyValuePair<string, string> keyValue in styleItem.DocumentStyleName)
                                {
                                    IWParagraphStyle paraStyle = (IWParagraphStyle)m_bodyItems.Document.Styles.FindByName(keyValue.Value);
                                    CSSStyleItem.CssStyleType cssStyleItemType;
                                    // A recorded key containing a space, such as "div .note", is
                                    // looked up as a descendant item; any other key is looked up
                                    // as a class item.
                                    if (keyValue.Key.Contains(" "))
                                    {
                                        cssStyleItemType = CSSStyleItem.CssStyleType.DescendantSelector;
                                    }
                                    else
                                    {
                                        cssStyleItemType = CSSStyleItem.CssStyleType.ClassSelector;
                                    }
                                    if (!isImportantSelector)
                                    {
                                        this.ApplyHeadingCSSProperties(this.CSSStyle.GetCSSStyleItem(keyValue.Key, cssStyleItemType), paraStyle, null);
                                    }
                                    else
                                    {
                                        this.ApplyImportantHeadingCSSProperties(this.CSSStyle.GetCSSStyleItem(keyValue.Key, cssStyleItemType), paraStyle, null);
                                    }
                                    // If a descendant item created a style earlier for this node,
                                    // that style is updated from the found style's paragraph and
                                    // character formats and stays as m_userStyle. The flag is then
                                    // cleared. Otherwise the found style becomes m_userStyle.
                                    if (isDescendentStyleCreate)
                                    {
                                        m_userStyle.ParagraphFormat.UpdatePropertiesHashValues(paraStyle.ParagraphFormat);
                                        m_userStyle.CharacterFormat.UpdatePropertiesHashValues(paraStyle.CharacterFormat);
                                        isDescendentStyleCreate = false;
                                    }
                                    else
                                        m_userStyle = paraStyle;
                                }
                                // Returning here skips the text, row and cell formatting below for
                                // this item.
                                return;
                            }
                            else
                            {
                                // With no recorded style, the style name comes from the item name
                                // for a class, or from ExtractClassName for a compound. Example:
                                // "p.note-x" gives "note-x", which RemoveForbiddenChars turns into
                                // "notex".
                                string className;
                                if (styleItem.StyleType == CSSStyleItem.CssStyleType.ClassSelector)
                                {
                                    className = styleItem.StyleName;
                                }
                                else
                                {
                                    className = ExtractClassName(styleItem.StyleName);
                                }
                                if (className != null && className != string.Empty)
                                {
                                    className = RemoveForbiddenChars(className);
                                    m_currParagraph.Document.AddParagraphStyle(className);
                                    m_currParagraph.ApplyStyle(className);
                                }
                                else
                                {
                                    // An item without a usable class name falls back to the
                                    // built-in Normal Web style.
                                    m_currParagraph.ApplyStyle(BuiltinStyle.NormalWeb, false);
                                }
                                {
                                    // Whichever style was applied receives this item's normal
                                    // properties and becomes m_userStyle for the rest of the node.
                                    IWParagraphStyle paraStyle = m_currParagraph.ParaStyle;
                                    ApplyHeadingCSSProperties(styleItem, paraStyle, null);
                                    m_userStyle = paraStyle;
                                    return;
                                }
                            }
                        }
                        //added this else if condition for span tag class values resides in character format
                        else if (htmlNode.HTMLTag.TagName == "span")
                        {
                            // For spans, class and compound items become character styles, so the
                            // formatting stays on the text run rather than the paragraph.
                            if (styleItem.StyleType == CSSStyleItem.CssStyleType.ClassSelector
                                || styleItem.StyleType == CSSStyleItem.CssStyleType.CompoundSelector)
                            {
                                if (styleItem.DocumentStyleName.Count > 0)
                                {
                                    foreach (KeyValuePair<string, string> keyValue in styleItem.DocumentStyleName)
                                    {
                                        IStyle charStyle = m_bodyItems.Document.Styles.FindByName(keyValue.Value);
                                        IWCharacterStyle charCharStyle = charStyle as IWCharacterStyle;

                                        // When the recorded name finds a style that is not a
                                        // character style, such as the paragraph style made for a
                                        // class, a character style named with that name plus a
                                        // GUID is added instead. If nothing is found at all, the
                                        // character style stays null.
                                        if (charStyle != null && charCharStyle == null)
                                            charCharStyle = m_bodyItems.Document.AddCharacterStyle(charStyle.Name + Guid.NewGuid().ToString());
                                        
                                        if (!isImportantSelector)
                                        {
                                            this.ApplyHeadingCSSProperties(this.CSSStyle.GetCSSStyleItem(keyValue.Key, styleItem.StyleType), null, charCharStyle);
                                        }
                                        else
                                        {
                                            this.ApplyImportantHeadingCSSProperties(this.CSSStyle.GetCSSStyleItem(keyValue.Key, styleItem.StyleType), null, charCharStyle);
                                        }
                                        // Besides the character style, the same item is written
                                        // into the text format, so the run carries the values
                                        // directly as well.
                                        ApplyCSSTextFormatStyle(htmlNode, styleItem, textFormat, rowFormat, cellFormat);
                                        m_userCharacterStyle = charCharStyle;
                                    }
                                }
                                else
                                {
                                    string styleName;
                                    if (styleItem.StyleType == CSSStyleItem.CssStyleType.ClassSelector)
                                    {
                                        styleName = styleItem.StyleName;
                                    }
                                    else
                                    {
                                        styleName = ExtractClassName(styleItem.StyleName);
                                    }

                                    // An empty name, as for "span." or an item without '.',
                                    // creates no character style and leaves m_userCharacterStyle
                                    // unchanged.
                                    if (styleName != null && styleName != string.Empty)
                                    {
                                        styleName = RemoveForbiddenChars(styleName);
                                        IWCharacterStyle characterStyle = m_bodyItems.Document.AddCharacterStyle(styleName);
                                        ApplyHeadingCSSProperties(styleItem, null, characterStyle);
                                        ApplyCSSTextFormatStyle(htmlNode, styleItem, textFormat, rowFormat, cellFormat);
                                        m_userCharacterStyle = characterStyle;
                                    }
                                }
                                // Class and compound spans return here whether or not a style was
                                // made. Other span selector types fall through to the text-format
                                // path.
                                return;
                            }
                        }
                    }
                }
            }

            if (htmlNode.HTMLTag.TagName == "span" && styleItem.StyleType == CSSStyleItem.CssStyleType.ElementSelector)
            {
                // Only direct text children are checked. In <span><b>x</b></span> the text belongs
                // to b, so an element rule for span is skipped.
                bool hasText = htmlNode.Nodes.OfType<HtmlTextNode>().Any(tn => !string.IsNullOrWhiteSpace(tn.Text));
                if(!hasText)
                {
                    return;
                }
            }
            // For a descendant item with a class name, the paragraph style made earlier for that
            // class is reused. Otherwise a new style named class plus GUID is created with default
            // formatting and this item's normal and important properties, then recorded in
            // descendantStyleValues. The flag lets the recorded-style branch merge class
            // properties into it later.
            if (styleItem.StyleType == CSSStyleItem.CssStyleType.DescendantSelector && classSelectorName != null)
            {
                if (styleItem.descendantStyleValues.ContainsKey(classSelectorName))
                    m_userStyle = (IWParagraphStyle)m_bodyItems.Document.Styles.FindByName(styleItem.descendantStyleValues[classSelectorName]);
                else
                {
                    isDescendentStyleCreate = true;
                    IWParagraphStyle paraStyle = m_bodyItems.Document.AddParagraphStyle(classSelectorName + Guid.NewGuid().ToString());
                    ApplyDefaultParagraphFormatting(paraStyle);
                    this.ApplyHeadingCSSProperties(styleItem, paraStyle, null);
                    this.ApplyImportantHeadingCSSProperties(styleItem, paraStyle, null);
                    m_userStyle = paraStyle;
                    styleItem.descendantStyleValues.Add(classSelectorName, paraStyle.Name);
                }
            }
            else if (textFormat != null)
            {
                // Element rules on heading tags go into the current paragraph's style, so the
                // whole heading paragraph takes them rather than only its runs.
                if (HtmlConstants.IsHeadingTag(htmlNode.HTMLTag.TagName) && styleItem.StyleType == CSSStyleItem.CssStyleType.ElementSelector)
                {
                    if (!isImportantSelector)
                    {
                        ApplyHeadingCSSProperties(styleItem, m_currParagraph.ParaStyle, null);
                    }
                    else
                    {
                        ApplyImportantHeadingCSSProperties(styleItem, m_currParagraph.ParaStyle, null);
                    }
                }
                else if (isImportantSelector)
                {
                    ApplyImportantCSSTextFormatStyle(htmlNode, styleItem, textFormat, rowFormat, cellFormat);
                }
                else
                {
                    ApplyCSSTextFormatStyle(htmlNode, styleItem, textFormat, rowFormat, cellFormat);
                }
            }
            // Element selectors never reach row or cell formatting. When spanHelper is given, the
            // table-style attribute path is used; otherwise the row path is used.
            if (styleItem.StyleType != CSSStyleItem.CssStyleType.ElementSelector)
            {
                if (rowFormat != null)
                {
                    if (spanHelper != null)
                    {
                        if (isImportantSelector)
                        {
                            ApplyTableImportantStyleAttributes(styleItem, textFormat, rowFormat, spanHelper);
                        }
                        else
                        {
                            ApplyTableStyleAttributes(styleItem, textFormat, rowFormat, spanHelper);
                        }
                    }
                    else
                    {
                        if (isImportantSelector)
                        {
                            this.ApplyCSSStyleForRowImportant(styleItem, textFormat, rowFormat);
                        }
                        else
                        {
                            this.ApplyCSSStyleForRow(styleItem, textFormat, rowFormat);
                        }
                    }
                }
                if (cellFormat != null)
                {
                    if (isImportantSelector)
                    {
                        ApplyImportantCSSStyleForCell(cellFormat, htmlNode, styleItem, spanHelper);
                    }
                    else
                    {
                        this.ApplyCSSStyleForCell(cellFormat, htmlNode, styleItem, spanHelper);
                    }
                }
            }
        }

        //".myclass { some properties}" match to "myclass"
        private string ExtractClassName(string attribute)
        {
            // IndexOf returns -1 when there is no '.', so start is 0 and the result is empty.
            // A '.' at the end, as in "p.", gives an empty result too.
            // Example: "p.note-x" gives "note-x".
            int start = attribute.IndexOf('.') + 1;
            if (start == 0 || start == attribute.Length)
                return string.Empty;

            // The first character after '.' is always taken. The name then extends over letters,
            // digits and the listed punctuation, and stops at anything else. Example: "div.box#x"
            // gives "box", and "p.a.b" gives "a".
            int end = start + 1;
            while (end < attribute.Length && (Char.IsLetterOrDigit(attribute[end]) || "-_!$[]|'^&*=<>`~".Contains(attribute[end].ToString())))
                end++;

            return attribute.Substring(start, end - start);
        }

        /// <summary>
        /// Drops each of the sixteen punctuation characters listed and keeps everything else in
        /// order. Example: "note-x_1" becomes "notex1". Null or empty input is returned unchanged.
        /// </summary>
        private string RemoveForbiddenChars(string input)
        {
            if (string.IsNullOrEmpty(input))
                return input;

            StringBuilder result = new StringBuilder(input.Length);

            foreach (char c in input)
            {
                switch (c)
                {
                    case '!':
                    case '$':
                    case '&':
                    case '\'':
                    case '*':
                    case '-':
                    case '<':
                    case '=':
                    case '>':
                    case '[':
                    case ']':
                    case '^':
                    case '_':
                    case '`':
                    case '|':
                    case '~':
                        continue;
                    default:
                        result.Append(c);
                        break;
                }
            }

            return result.ToString();
        }


        /// <summary>
        /// Gives each class selector item a document paragraph style. The name is cleaned with
        /// RemoveForbiddenChars. If no paragraph style of that name exists, the new style is added
        /// with default formatting and the item's normal then important properties, and its name is
        /// recorded in DocumentStyleName. An existing paragraph style of the same name is left as
        /// it is and not recorded.
        /// </summary>
        private void CreateParagraphStyleForCSSClassSelector()
        {
            // All selector-type groups are visited, but only the class selector group is acted on.
            foreach (CSSStyleItem.CssStyleType styleType in this.CSSStyle.StyleCollection.Keys)
            {
                if (styleType == CSSStyleItem.CssStyleType.ClassSelector)
                {
                    Dictionary<string, CSSStyleItem> styleCollection = this.CSSStyle.StyleCollection[styleType];
                    foreach (string styleKey in styleCollection.Keys)
                    {
                        CSSStyleItem styleValue = styleCollection[styleKey];
                        string paraStyleName = styleValue.StyleName;
                        paraStyleName = RemoveForbiddenChars(paraStyleName);

                        //Check whether the style is already added to the document style collection
                        IWParagraphStyle paraStyle = m_bodyItems.Document.Styles.FindByName(paraStyleName) as IWParagraphStyle;
                        //If style already exist then add the style with different name.
                        //Based on key values indicator in the dictionary we can create and modify the styles in the document.
                        if (paraStyle == null)
                        {
                            // A case-insensitive match on any style, for example a character style
                            // called "note", makes the new name "note0". The suffix is added once
                            // and the new name is not checked again.
                            foreach (var item in m_bodyItems.Document.Styles)
                            {
                                if (string.Equals(item.Name, paraStyleName, StringComparison.OrdinalIgnoreCase))
                                {
                                    paraStyleName = paraStyleName + "0";
                                    break;
                                }
                            }
                            paraStyle = m_bodyItems.Document.AddParagraphStyle(paraStyleName);
                            // The key is the item's uncleaned name, which is how later lookups
                            // through DocumentStyleName find the style.
                            styleValue.DocumentStyleName[styleValue.StyleName] = paraStyle.Name;
                            ApplyDefaultParagraphFormatting(paraStyle);
                            this.ApplyHeadingCSSProperties(styleValue, paraStyle, null);
                            this.ApplyImportantHeadingCSSProperties(styleValue, paraStyle, null);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Removes from CurrentFormat's property table every key that the class item defines, using
        /// each key's integer value. This stops values already held by the current format from
        /// standing in for the class's values. Nothing happens when there is no current format or
        /// table.
        /// </summary>
        private void ClearFormatKeysOverriddenByClass(CSSStyleItem classSelectorStyle)
        {
            Dictionary<CSSStyleItem.TextFormatKey, object> newProperties = classSelectorStyle?.PropertiesHash;
            Dictionary<int, object> existingProperties = CurrentFormat?.m_propertiesHash;
            if (existingProperties == null) return;

            foreach (CSSStyleItem.TextFormatKey key in newProperties.Keys)
            {
                existingProperties.Remove((int)key);
            }
        }

        /// <summary>
        /// Gets the matching CSS selectors of an html Node.
        /// </summary>
        /// <param name="htmlNode">The html node.</param>
        /// <returns></returns>
        private List<CSSStyleItem> GetMatchingCssSelectors(HtmlNode htmlNode)
        {
            //Return, if there are no CSS Styles in document.
            if (this.CSSStyle == null || this.CSSStyle.StyleCollection.Count == 0)
                return null;
            // Walks SelectorTypeNames in order and gathers matching items. A class name looks up
            // its first class token, compound and descendant names use
            // FindMatchingComplexSelector, an element name uses the tag name, and an id name uses
            // the attribute value. Class and p element matches also change m_userStyle or the
            // current paragraph's style right away. The result is sorted ascending by
            // CompareByCssSpecificity, and List.Sort does not keep the original order of equal
            // items.
            List<CSSStyleItem> matchedStyleItems = new List<CSSStyleItem>();
            
            foreach (string selectorTypeName in this.SelectorTypeNames)
            {
                //Get the attribute string of selector type
                string attribute = GetAttributeValue(htmlNode, selectorTypeName);

                //Get the CSSStyleItem by passing attribute.
                CSSStyleItem styleItem = null;
                if (String.Compare(selectorTypeName, "class", StringComparison.Ordinal) == 0)
                {
                    if (!String.IsNullOrEmpty(attribute))
                    {
                        // Only the first class token is looked up. Example: " note big" gives
                        // "note".
                        string cssAttribute = attribute.TrimStart();
                        int firstSpace = cssAttribute.IndexOf(' ');
                        string cssClass = (firstSpace > 0) ? cssAttribute.Substring(0, firstSpace) : cssAttribute;
                        styleItem = this.CSSStyle.GetCSSStyleItem(
                            cssClass,
                            CSSStyleItem.CssStyleType.ClassSelector);
                        if (styleItem != null)
                        {
                            // Format keys that the class defines are cleared from the current
                            // format before the class is applied.
                            ClearFormatKeysOverriddenByClass(styleItem);

                            if (styleItem.DocumentStyleName.Count > 0)
                            {
                                foreach (KeyValuePair<string, string> keyValue in styleItem.DocumentStyleName)
                                {
                                    // When several document styles are recorded, the last one
                                    // visited becomes m_userStyle.
                                    m_userStyle = (IWParagraphStyle)m_bodyItems.Document.Styles.FindByName(keyValue.Value);
                                }

                            }
                            else if (this.m_userStyle == null && htmlNode.HTMLTag.TagName=="p")
                            {
                                // The style is named after the whole class attribute. It is
                                // recorded in DocumentStyleName, so later matches take the branch
                                // above and reuse it.
                                m_userStyle = m_bodyItems.Document.AddParagraphStyle(attribute);
                                styleItem.DocumentStyleName.Add(styleItem.StyleName, attribute);
                            }

                            matchedStyleItems.Add(styleItem);
                            // styleItem is reset so the shared add at the end of the loop does not
                            // add this item a second time.
                            styleItem = null;
                        }
                    }
                }
                else if (String.Compare(selectorTypeName, "compound", StringComparison.Ordinal) == 0
                    || String.Compare(selectorTypeName, "descendant", StringComparison.Ordinal) == 0)
                {
                    // Complex matches are added as a group, and may include duplicates from
                    // multi-class attributes.
                    List<CSSStyleItem> lstStyleItem = FindMatchingComplexSelector(htmlNode, selectorTypeName);
                    if (lstStyleItem.Count > 0)
                    {
                        matchedStyleItems.AddRange(lstStyleItem);
                    }
                }
                else if (String.Compare(selectorTypeName, "element", StringComparison.Ordinal) == 0)
                {
                    styleItem = this.CSSStyle.GetCSSStyleItem(htmlNode.HTMLTag.TagName, CSSStyleItem.CssStyleType.ElementSelector);
                    if (styleItem != null)
                    {
                        // A p element rule sets the current paragraph to Normal Web. It then gives
                        // that style both the normal and important properties and, inside div
                        // formatting, the div margins.
                        if (styleItem.StyleName == "p")
                        {
                            m_currParagraph.ApplyStyle(BuiltinStyle.NormalWeb, false);
                            IWParagraphStyle paraStyle = m_currParagraph.GetStyle();
                            ApplyHeadingCSSProperties(styleItem, paraStyle, null);
                            ApplyImportantHeadingCSSProperties(styleItem, paraStyle, null);
                            if (this.currDivFormat != null)
                            {
                                if (m_bIsInDiv && (m_currParagraph != null && m_currParagraph.IsInCell) && !NodeIsInDiv(htmlNode))
                                {
                                    //To avoid extra padding for nested paragraphs that are not within the div.
                                }
                                else
                                    AdjustParagraphMarginsWithinDiv(htmlNode, paraStyle);
                            }

                        }
                    }
                }
                else if (String.Compare(selectorTypeName, "id", StringComparison.Ordinal) == 0)
                {
                    if (!String.IsNullOrEmpty(attribute))
                    {
                        // The id value is used exactly as given, with no trimming or splitting.
                        styleItem = this.CSSStyle.GetCSSStyleItem(attribute, CSSStyleItem.CssStyleType.IdSelector);
                    }
                }
                // Element and id matches are added here; class matches were added in their own
                // branch.
                if (styleItem != null)
                    //Add the matched Style to List collection.
                    matchedStyleItems.Add(styleItem);
            }
            
            // An empty result becomes null, and callers treat null as "nothing to apply".
            if (matchedStyleItems.Count == 0)
                return null;

            //Based on specificity sort the matched Style collection.
            matchedStyleItems.Sort(new Comparison<CSSStyleItem>(CompareByCssSpecificity));
            return matchedStyleItems;
        }

        /// <summary>
        /// Compares the firstStyleItem by specificity.
        /// </summary>
        /// <param name="firstStyleItem">CSSStyleItem for comparing.</param>
        /// <param name="secondStyleItem">CSSStyleItem for comparing.</param>
        /// <returns>The difference of the first specificity component that differs, or zero.</returns>
        /// <remarks>CSSStyleItem has Specificity property - the array is given the following form : int[] speci = new int[] {X, Y, Z}.
        /// X = number of id attributes in a selector
        /// Y = number of class or tag attribute in a selector 
        /// Z = number of element type in a selector 
        /// </remarks>
        private int CompareByCssSpecificity(CSSStyleItem firstStyleItem, CSSStyleItem secondStyleItem)
        {
            // Compares lexicographically as [ids, classes, elements]. Example: [1,0,0] against
            // [0,5,3] differs first at index 0 by 1, a positive result. An ascending sort
            // therefore places higher-specificity items later.
            for (int i = 0; i < 3; i++)
            {
                int difference = firstStyleItem.Specificity[i] - secondStyleItem.Specificity[i];
                if (difference != 0)
                    return difference;
            }
            return 0;
        }
        /// <summary>
        /// Finds the matching complex selector.
        /// </summary>
        /// <param name="htmlNode">The html node.</param>
        /// <param name="selectorTypeName">css selector.</param>
        /// <returns>the matched cssstyleItem list.</returns>
        private List<CSSStyleItem> FindMatchingComplexSelector(HtmlNode htmlNode, String selectorTypeName)
        {
            // The type name is matched case-insensitively to pick compound or descendant items.
            // Each item is tested with CheckSelectorMatchInDomTree. When the class attribute holds
            // several space-separated tokens, the test runs once per token, and the item is added
            // once for each token that matches. Without a class attribute, or with a single class,
            // it runs once with a null class.
            List<CSSStyleItem> retList = new List<CSSStyleItem>();
            bool isCompoundSelector = selectorTypeName.Equals("compound", StringComparison.OrdinalIgnoreCase);
            bool isDescendantSelector = selectorTypeName.Equals("descendant", StringComparison.OrdinalIgnoreCase);

            CSSStyleItem.CssStyleType selectorType = isCompoundSelector ? CSSStyleItem.CssStyleType.CompoundSelector
                              : CSSStyleItem.CssStyleType.DescendantSelector;

            List<CSSStyleItem> ltItems = this.CSSStyle.GetStylesByType(selectorType);
            if (ltItems == null || ltItems.Count == 0)
                return retList;

            foreach (CSSStyleItem styleItem in ltItems)
            {
                if ((isCompoundSelector && styleItem.StyleType == CSSStyleItem.CssStyleType.CompoundSelector) ||
                    (isDescendantSelector && styleItem.StyleType == CSSStyleItem.CssStyleType.DescendantSelector))
                {
                    if (htmlNode.HTMLTag.Attributes.ContainsKey("class"))
                    {
                        string attributeValueStr = htmlNode.HTMLTag.Attributes["class"];
                        if (attributeValueStr != null && attributeValueStr.Contains(" "))
                        {
                            string[] lstAttributeValueStr = attributeValueStr.Split(' ');
                            foreach (string attributeValue in lstAttributeValueStr)
                            {                         
                                //Checking all dom tree, it is used for class selector such as .class1 .class2 .class3
                                if (CheckSelectorMatchInDomTree(htmlNode, styleItem, attributeValue))
                                {
                                    // A match drops the item's recorded document styles, so the
                                    // style paths see a count of zero and pick or create a style
                                    // again for this node.
                                    if (styleItem.DocumentStyleName.Count > 0)
                                    {
                                        styleItem.DocumentStyleName.Clear();
                                        //Clear the document stylename and add it again.
                                    }
                                    retList.Add(styleItem);
                                }
                            }
                        }
                        else
                        {
                            //Checking all dom tree, it is used for class selector such as .class1 .class2 .class3
                            if (CheckSelectorMatchInDomTree(htmlNode, styleItem, null))
                            {
                                if (styleItem.DocumentStyleName.Count > 0)
                                {
                                    styleItem.DocumentStyleName.Clear();
                                    //Clear the document stylename and add it again.
                                }
                                retList.Add(styleItem);
                            }
                        }
                    }
                    //Checking all dom tree, it is used for class selector such as .class1 .class2 .class3
                    else if (CheckSelectorMatchInDomTree(htmlNode, styleItem, null))
                    {
                        if (styleItem.DocumentStyleName.Count > 0)
                        {
                            styleItem.DocumentStyleName.Clear();
                            //Clear the document stylename and add it again.
                        }
                        retList.Add(styleItem);
                    }
                }
            }
            // Descendant matches are also passed to ProcessParagraphOrSpanTag along with the node
            // before being returned.
            if (isDescendantSelector && retList.Count > 0)
            {
                ProcessParagraphOrSpanTag(htmlNode, retList);
            }
            return retList;
        }


        /// <summary>
        /// True when both arrays have the same length and every part except the last matches
        /// ignoring case. Example: ["div","p.a"] and ["DIV","span"] are equal. Two empty arrays are
        /// also equal.
        /// </summary>
        private bool AreSelectorHierarchiesEqual(string[] firstHierarchy, string[] secondHierarchy)
        {
            if (firstHierarchy.Length != secondHierarchy.Length)
            {
                return false;
            }
            for (int i = 0; i < firstHierarchy.Length - 1; i++)
            {
                if (!firstHierarchy[i].Equals(secondHierarchy[i], StringComparison.OrdinalIgnoreCase))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Adds the paragraph style for descendant selector.
        /// </summary>
        /// <param name="styleItem">The style item.</param>
        /// <returns></returns>
        private string AddParagraphStyleForDescendantSelector(CSSStyleItem styleItem)
        {
            // Works on the last space-separated part of the selector, which must contain '.';
            // otherwise an empty string is returned and no style is added. Example "div .note":
            // the class is "note".
            string[] selectors = styleItem.StyleName.Split(' ');
            string className = selectors[selectors.Length - 1];
            if (!className.Contains("."))
            {
                return string.Empty;
            }
            WordDocument doc = m_bodyItems.Document;
            string[] classArray = className.Split('.');
            string cssClass = classArray[classArray.Length - 1];
            cssClass = RemoveForbiddenChars(cssClass);
            IStyle style = doc.Styles.FindByName(cssClass);
            // The base style is created first if it is missing. Because it then always exists, the
            // loop below starts numbering from at least 1.
            if (style == null)
            {
                style = doc.AddParagraphStyle(cssClass);
                ApplyDefaultParagraphFormatting((IWParagraphStyle)style);
            }
            //Find the first free name with a numeric suffix and add the style with that name.
            int suffix = 0;
            // Finds the first free numbered name. Example: with "note" and "note1" present,
            // "note2" is chosen.
            while (style != null)
            {
                suffix++;
                style = doc.Styles.FindByName(cssClass + suffix.ToString());
            }
            string styleName = cssClass + suffix.ToString();
            style = doc.AddParagraphStyle(styleName);
            ApplyDefaultParagraphFormatting((IWParagraphStyle)style);
            // The new style is recorded under the item's full selector name so later matches reuse
            // it.
            styleItem.DocumentStyleName.Add(styleItem.StyleName, styleName);
            return styleName;
        }

        #endregion
    }
}
