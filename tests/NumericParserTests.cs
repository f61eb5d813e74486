/*
 * Tests NumericParser: its static parsing and formatting of engineering-notation numbers with SI
 * prefixes and units, and its instance binding to a TextBox. `Parse` and `ParseUnits` check the
 * result code, using the input text as the failure message. `ParseUnits` checks the value only
 * when the result is OK and returns the index of the matched unit.
 */
using System.ComponentModel;
using System.Windows.Forms;
using NUnit.Framework;
using LorreVia;
using Result = LorreVia.NumericParser.ParseResult;

namespace Tests
{
    [TestFixture, RequiresSTA]
    public class NumericParserTests
    {
        static double Parse(string s, Result expected)
        {
            double v;
            Assert.AreEqual(expected, NumericParser.ParseEngineeringNumber(out v, s), s);
            return v;
        }

        static int ParseUnits(string s, string[] units, Result expected, double value)
        {
            double v;
            int index;
            Assert.AreEqual(expected, NumericParser.ParseEngineeringNumber(out v, s, units, out index), s);
            if (expected == Result.OK)
                Assert.AreEqual(value, v, 1e-12, s);
            return index;
        }

        [Test]
        public void N1_EngineeringNumbersParsed()
        {
            Assert.AreEqual(4700, Parse("4.7k", Result.OK), 1e-9);
            Assert.AreEqual(-1500, Parse("-1.5e3", Result.OK), 1e-9);
            // "m" scales 10 by 0.001, and "V" is unit index 0.
            Assert.AreEqual(0, ParseUnits("10 mV", new string[] { "V" }, Result.OK, 0.01));
            Assert.AreEqual(0.1234567891234, Parse("0.1234567891234", Result.OK), 1e-15);
            // 3e9 is beyond the range of int but is still parsed exactly.
            Assert.AreEqual(3e9, Parse("3000000000", Result.OK));

            int n, index = 0, line = 0, col = 0;
            // Leading spaces are skipped and parsing stops at 'x'. The two spaces plus "-42" put
            // the index at 5.
            Assert.AreEqual(Result.OK, NumericParser.ParseIntegerValue(out n, "  -42x", ref index, ref line, ref col));
            Assert.AreEqual(-42, n);
            Assert.AreEqual(5, index);

            Assert.IsTrue(NumericParser.NumericStringsOrdered("999", "1k"));
            // The comparison uses the values, not the text: 1000 is not below 0.999.
            Assert.IsFalse(NumericParser.NumericStringsOrdered("1k", "999m"));
        }

        [Test]
        public void N1_EachParseResult()
        {
            Assert.AreEqual(12, Parse("12", Result.OK));
            Parse("12 volts", Result.MoreExists);
            // An exponent or decimal point with nothing after it gives EndOfString.
            Parse("1e", Result.EndOfString);
            Parse("2.", Result.EndOfString);
            // With more than one unit allowed, a bare number gives MissingUnits.
            ParseUnits("3", new string[] { "V", "A" }, Result.MissingUnits, 0);
            Assert.IsTrue(NumericParser.NumericStringsOrdered("1e", "0"), "unparsable strings count as ordered");
        }

        [Test]
        public void N1_UnitsWithOneNameAndWithSeveral()
        {
            // With a single unit name, a bare number is accepted at index 0.
            Assert.AreEqual(0, ParseUnits("3", new string[] { "V" }, Result.OK, 3));
            // "u" is micro, and "A" is unit index 1.
            Assert.AreEqual(1, ParseUnits("2.5 uA", new string[] { "V", "A" }, Result.OK, 2.5e-6));
            Assert.AreEqual(0, ParseUnits("7V", new string[] { "V", "A" }, Result.OK, 7));
        }

        [Test, Timeout(10000)]
        public void N2_EngineeringNumbersFormatted()
        {
            // The digit count is significant figures: 1500 with 3 gives "1.50 k".
            Assert.AreEqual("1.50 kHz", NumericParser.FormatEngineeringNumber(1500, 3, "Hz"));
            Assert.AreEqual("4.7 m", NumericParser.FormatEngineeringNumber(0.0047, 2));
            // 256 rounds to two figures, 260. With no prefix and no unit, the text ends in a
            // space.
            Assert.AreEqual("260 ", NumericParser.FormatEngineeringNumber(256, 2));
            Assert.AreEqual("-15.0 k", NumericParser.FormatEngineeringNumber(-15000, 3));
            // 999.6 rounds up to 1000, so the prefix moves up to k.
            Assert.AreEqual("1.00 k", NumericParser.FormatEngineeringNumber(999.6, 3));
            Assert.AreEqual(250, Parse(NumericParser.FormatEngineeringNumber(250, 2), Result.OK));
            Assert.AreEqual(-15000, Parse(NumericParser.FormatEngineeringNumber(-15000, 3), Result.OK), 1e-9);
            Assert.AreEqual(1000, Parse(NumericParser.FormatEngineeringNumber(999.6, 3), Result.OK), 1e-9);
            Assert.AreEqual("220 nF", NumericParser.FormatEngineeringNumber(220e-9, "F"));
            Assert.AreEqual("12 ", NumericParser.FormatEngineeringNumber(12));
            // Infinity is written with double's own text plus the space and unit.
            Assert.AreEqual(double.PositiveInfinity + " V", NumericParser.FormatEngineeringNumber(double.PositiveInfinity, "V"));
            Assert.AreEqual(double.NegativeInfinity + " ", NumericParser.FormatEngineeringNumber(double.NegativeInfinity));
        }

        [Test]
        public void N3_TextBoxParsedAndReformatted()
        {
            TextBox box = new TextBox();
            NumericParser np = new NumericParser(box, 3, new string[] { "V" });
            int changes = 0;
            np.ValueChanged += delegate { changes++; };
            box.Text = "4.7kV";
            Ui.Raise(box, "OnKeyPress", new KeyPressEventArgs('\r'));
            Assert.AreEqual(4700, np.Value, 1e-9);
            // Enter parses the text, reformats it to 3 figures and raises ValueChanged once.
            Assert.AreEqual("4.70 kV", box.Text);
            Assert.AreEqual(1, changes);

            np.Value = 0.0022;
            Assert.AreEqual("2.20 mV", box.Text);
            np.SetValue(5, "V");
            Assert.AreEqual("5.00 V", box.Text);
            Assert.AreEqual(5, np.Value);
            // The total of three changes is the Enter, the Value set and the SetValue call.
            Assert.AreEqual(3, changes);

            np.Digits = 2;
            box.Text = "250mV";
            Ui.Raise(box, "OnKeyPress", new KeyPressEventArgs('\r'));
            // Pressing Enter again on the reformatted text parses it to the same value and leaves
            // the text as it is.
            Ui.Raise(box, "OnKeyPress", new KeyPressEventArgs('\r'));
            Assert.AreEqual("250 mV", box.Text);
            Assert.AreEqual(0.25, np.Value, 1e-12);
        }

        /// <summary>
        /// Sets the text, raises Validating, checks Cancel, and returns the message held in the
        /// parser's private ErrorProvider field "ep".
        /// </summary>
        static string Validate(NumericParser np, string text, bool cancel)
        {
            np.TheControl.Text = text;
            CancelEventArgs e = new CancelEventArgs();
            Ui.Raise(np.TheControl, "OnValidating", e);
            Assert.AreEqual(cancel, e.Cancel, text);
            return Ui.Field<ErrorProvider>(np, "ep").GetError(np.TheControl);
        }

        [Test]
        public void N3_BadTextAndOutOfRangeCancel()
        {
            NumericParser np = new NumericParser(new TextBox(), 2, new string[] { "V" });
            int changes = 0;
            np.ValueChanged += delegate { changes++; };
            StringAssert.StartsWith("There appears to be more than just a number", Validate(np, "1V x", true));
            // A unit that is not among the allowed ones is reported as missing units.
            StringAssert.StartsWith("The number entered is missing physical units.", Validate(np, "5 A", true));
            np.Maximum = 10;
            np.LimitValues = true;
            // With LimitValues on and a Maximum of 10, 20 is refused.
            StringAssert.StartsWith("The value is out of range.\nPlease enter a value which is between 0.0  and 10 .", Validate(np, "20V", true));
            Assert.AreEqual(0, np.Value);
            Assert.AreEqual("20V", np.TheControl.Text);
            // The refused entry leaves Value at 0 and the text as typed, and raises no
            // ValueChanged.
            Assert.AreEqual(0, changes);
            // A valid entry clears the error to an empty string.
            Assert.AreEqual("", Validate(np, "2V", false));
        }
    }
}
