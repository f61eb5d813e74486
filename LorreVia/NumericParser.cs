/*
 * Binds a WinForms control to a numeric value written in engineering notation, such as "4.7 kV" or
 * "-3e-6 s", optionally followed by one of a list of unit suffixes. The constructor hooks the
 * control's Validating, KeyPress and Disposed events. On validation or Enter, the text is parsed
 * by ParseEngineeringNumber and checked against Minimum and Maximum when LimitValues is set. A
 * good value is rewritten through FormatEngineeringNumber and announced by ValueChanged; a bad one
 * shows a blinking ErrorProvider message instead. The static ParseEngineeringNumber and
 * ParseIntegerValue routines thread an index, line and column through the string and write them
 * back only on success.
 */
namespace LorreVia
{
    using System;
    using System.ComponentModel;
    using System.Globalization;
    using System.Windows.Forms;

    public class NumericParser
    {
        public object Tag;
        public event ValueChangedEvent ValueChanged;

        /// <summary>
        /// The setter re-runs validation on the current text whenever a control is attached, so
        /// turning limits on can flag the shown value at once. Both bounds start at 0, so enabling
        /// limits before setting Minimum and Maximum rejects every value but 0.
        /// </summary>
        public bool LimitValues
        {
            get
            {
                return limit_values;
            }
            set
            {
                this.limit_values = value;
                if (this.the_control != null)
                    ctrl_Validating(this.the_control, new System.ComponentModel.CancelEventArgs());
            }
        }

        public double Minimum
        {
            get
            {
                return minimum_value;
            }
            set
            {
                // Raising Minimum above Maximum drags Maximum up with it, so Minimum <= Maximum
                // always holds; e.g. with Minimum 0 and Maximum 5, setting Minimum to 10 makes
                // both 10.
                if (maximum_value < value)
                    maximum_value = value;
                minimum_value = value;
                // Revalidation uses a fresh CancelEventArgs, so a failure only shows the error
                // icon; its Cancel flag is discarded and cannot hold focus the way a real
                // Validating event does.
                if (limit_values && the_control != null)
                    ctrl_Validating(the_control, new System.ComponentModel.CancelEventArgs());
            }
        }

        public double Maximum
        {
            get
            {
                return maximum_value;
            }
            set
            {
                // Lowering Maximum below Minimum drags Minimum down with it, keeping Minimum <=
                // Maximum.
                if (minimum_value > value)
                    minimum_value = value;
                maximum_value = value;
                if (limit_values && the_control != null)
                    ctrl_Validating(the_control, new System.ComponentModel.CancelEventArgs());
            }
        }

        public System.Windows.Forms.Control TheControl
        {
            get
            {
                return the_control;
            }
            // Only swaps the reference; hooking the control's events and setting up the
            // ErrorProvider happen solely in InitializeThis.
            set
            {
                the_control = value;
            }
        }

        public int Digits
        {
            get
            {
                return the_digits;
            }
            set
            {
                // Negative counts are ignored and the previous setting stays; 0 means
                // FormatEngineeringNumber prints the scaled value without rounding.
                if (value >= 0)
                    the_digits = value;
            }
        }

        public string[] UnitList
        {
            get
            {
                return unit_list;
            }
            set
            {
                unit_list = value;
            }
        }

        public double Value
        {
            get
            {
                return the_value;
            }
            set
            {
                // Assigning the current value does nothing: no text update and no event.
                if (the_value != value)
                {
                    the_value = value;
                    if (the_control != null)
                    {
                        // With a unit list, the first listed unit is always used for display here.
                        if (unit_list == null)
                            the_control.Text = FormatEngineeringNumber(the_value, the_digits);
                        else
                            the_control.Text = FormatEngineeringNumber(the_value, the_digits, unit_list[0]);
                    }

                    if (ValueChanged != null)
                        ValueChanged(this);
                }
            }
        }

        /// <summary>
        /// Stores the value even when it is unchanged, but rewrites Text only when the formatted
        /// string differs, so the control is not touched needlessly. ValueChanged fires only when
        /// the number itself changed, not when only the unit did. An index outside unit_list falls
        /// back to a bare number.
        /// </summary>
        public void SetValue(double value, int unit_index)
        {
            bool changed = the_value != value;
            the_value = value;
            if (the_control != null)
                if (unit_list == null)
                {
                    if (the_control.Text != FormatEngineeringNumber(value, the_digits))
                        the_control.Text = FormatEngineeringNumber(value, the_digits);
                }
                else
                {
                    if ((unit_index >= 0) && (unit_index < unit_list.Length))
                    {
                        if (the_control.Text != FormatEngineeringNumber(value, the_digits, unit_list[unit_index]))
                            the_control.Text = FormatEngineeringNumber(value, the_digits, unit_list[unit_index]);
                    }
                    else
                    {
                        if (the_control.Text != FormatEngineeringNumber(value, the_digits))
                            the_control.Text = FormatEngineeringNumber(value, the_digits);
                    }
                }
            if (changed && ValueChanged != null)
                ValueChanged(this);
        }

        /// <summary>
        /// Compares s exactly with each unit. No match, or a null list, leaves the value untouched.
        /// A unit listed twice calls SetValue twice, and the second call raises no event because
        /// the value is already stored.
        /// </summary>
        public void SetValue(double value, string s)
        {
            if (unit_list != null)
                for (int i = 0; i < unit_list.Length; i++)
                    if (unit_list[i] == s)
                        SetValue(value, i);
        }

        /// <summary>
        /// Runs the validation path on demand; as with the setters, the fresh CancelEventArgs means
        /// its Cancel result is discarded.
        /// </summary>
        public void CheckInputNow()
        {
            if (the_control != null)
                ctrl_Validating(the_control, new System.ComponentModel.CancelEventArgs());
        }

        public NumericParser(System.Windows.Forms.Control ctrl)
        {
            InitializeThis(ctrl, 0, null);
        }

        public NumericParser(System.Windows.Forms.Control ctrl, int digits)
        {
            InitializeThis(ctrl, digits, null);
        }

        public NumericParser(System.Windows.Forms.Control ctrl, string[] units)
        {
            InitializeThis(ctrl, 0, units);
        }

        public NumericParser(System.Windows.Forms.Control ctrl, int digits, string[] units)
        {
            InitializeThis(ctrl, digits, units);
        }

        /// <summary>
        /// CausesValidation is forced on so Validating is raised when focus leaves. The
        /// ErrorProvider exists only when a control is given; it places its icon at the top right,
        /// 3 pixels closer to the control than the default, and the empty SetError starts with no
        /// message shown. Negative digits become 0.
        /// </summary>
        void InitializeThis(System.Windows.Forms.Control ctrl, int digits, string[] units)
        {
            the_control = ctrl;
            if (the_control != null)
            {
                the_control.CausesValidation = true;
                the_control.Validating += new System.ComponentModel.CancelEventHandler(ctrl_Validating);
                the_control.Disposed += new EventHandler(the_control_Disposed);
                the_control.KeyPress += new System.Windows.Forms.KeyPressEventHandler(the_control_KeyPress);
                ep = new ErrorProvider();
                ep.BlinkRate = 750;
                ep.BlinkStyle = ErrorBlinkStyle.AlwaysBlink;
                ep.SetIconPadding(the_control, -3);
                ep.SetIconAlignment(the_control, ErrorIconAlignment.TopRight);
                ep.SetError(ctrl, "");
            }
            unit_list = units;
            if (digits >= 0)
                the_digits = digits;
            else
                the_digits = 0;
        }

        /// <summary>
        /// Enter validates without leaving the control; marking the key handled stops the control
        /// from processing the carriage return itself.
        /// </summary>
        void the_control_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                ctrl_Validating(sender, new System.ComponentModel.CancelEventArgs());
                e.Handled = true;
            }
        }

        /// <summary>
        /// Nulling the_control makes later setters, CheckInputNow and validation skip the control,
        /// and the ErrorProvider is released with it.
        /// </summary>
        void the_control_Disposed(object sender, EventArgs e)
        {
            the_control = null;
            ep.Dispose();
        }

        /// <summary>
        /// Only the OK branch changes the_value; every failure keeps the previous value and sets
        /// Cancel, which in a real Validating event keeps focus in the control. ValueChanged fires
        /// after each good parse even if the number is unchanged, and the text is rewritten in
        /// normal form: "1500V" with units {"V"} and Digits 0 becomes "1.5 kV".
        /// </summary>
        void ctrl_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            double value;
            int index;
            if (the_control == null)
                return;
            switch (ParseEngineeringNumber(out value, the_control.Text, unit_list, out index))
            {
                case ParseResult.OK:
                    {
                        ep.SetError(the_control, "");
                        // The message formats the bounds with Digits but without units.
                        if (limit_values && (value > maximum_value || value < minimum_value))
                        {
                            ep.SetError(the_control, "The value is out of range.\nPlease enter a value which is between " + FormatEngineeringNumber(minimum_value, Digits) + " and " + FormatEngineeringNumber(maximum_value, Digits) + ".");
                            e.Cancel = true;
                            break;
                        }
                        the_value = value;
                        // index is -1 when no unit was matched, as when unit_list is null.
                        if (unit_list != null && index >= 0)
                            the_control.Text = FormatEngineeringNumber(the_value, the_digits, unit_list[index]);
                        else
                            the_control.Text = FormatEngineeringNumber(the_value, the_digits);
                        if (ValueChanged != null)
                            ValueChanged(this);
                        break;
                    }

                case ParseResult.MoreExists:
                    {
                        ep.SetError(the_control, "There appears to be more than just a number entered here.\nPlease make sure there are no extraneous characters.");
                        e.Cancel = true;
                        break;
                    }

                // MissingUnits is returned only after at least one listed unit was tried, so
                // unit_list is non-empty here.
                case ParseResult.MissingUnits:
                    {
                        string s;
                        s = "The number entered is missing physical units.\nIt must be suffixed with one of the following units...\n";
                        s += unit_list[0];
                        for (int i = 1; i < unit_list.Length; i++)
                            s += ", " + unit_list[i];
                        ep.SetError(the_control, s);
                        e.Cancel = true;
                        break;
                    }

                case ParseResult.EndOfString:
                    {
                        ep.SetError(the_control, "The number entered did not parse properly.\nPlease re-enter the number.");
                        e.Cancel = true;
                        break;
                    }
            }
        }

        #region Parsing...
        /// <summary>
        /// Failures are negative. MoreExists is positive because a number was read but text remains
        /// after it, and NumericStringsOrdered relies on that when it tests for &lt; 0.
        /// </summary>
        public enum ParseResult
        {
            MoreExists = 1,
            OK = 0,
            EndOfString = -1,
            MissingUnits = -2
        }

        public static string FormatEngineeringNumber(double n)
        {
            return FormatEngineeringNumber(n, -1, null);
        }

        public static string FormatEngineeringNumber(double n, string unit)
        {
            return FormatEngineeringNumber(n, -1, unit);
        }

        public static string FormatEngineeringNumber(double n, int digs)
        {
            return FormatEngineeringNumber(n, digs, null);
        }

        /// <summary>
        /// Rounds n to digs significant figures, then scales by 1000 until the mantissa lies in [1,
        /// 1000), or (-1000, -1] for negatives, moving index through the prefix table, where
        /// position 8 means no prefix. Worked: n = 1234.5, digs = 3 gives e = -1 and m =
        /// round(123.45) × 10 = 1230, then 1.23 at index 9 ('k') with format "0.00", so "1.23 k"
        /// plus the unit.
        /// </summary>
        public static string FormatEngineeringNumber(double n, int digs, string unit)
        {
            string units = "yzafpnum kMGTPEZY";
            int index = 8;
            double m = n;
            // e is the power of ten that leaves digs digits before the decimal point; it is used
            // only for nonzero n, since Log10(0) is negative infinity.
            double e = digs - 1 - Math.Floor(Math.Log10(Math.Abs(n)));
            // The two branches keep the Pow argument non-negative, dividing by a whole power of
            // ten instead of multiplying by a fractional one.
            if (digs > 0 && n != 0)
                m = e >= 0 ? Math.Round(n * Math.Pow(10, e), MidpointRounding.AwayFromZero) / Math.Pow(10, e) : Math.Round(n / Math.Pow(10, -e), MidpointRounding.AwayFromZero) * Math.Pow(10, -e);
            // Zero and infinities skip scaling and keep index 8, so 0 prints as "0 " plus the
            // unit.
            if (m != 0 && !double.IsInfinity(m))
            {
                if (m < 0)
                {
                    while (m <= -1000)
                    {
                        m /= 1000;
                        index++;
                    }
                    while (m > -1)
                    {
                        m *= 1000;
                        index--;
                    }
                }
                else
                {
                    while (m >= 1000)
                    {
                        m /= 1000;
                        index++;
                    }
                    while (m < 1)
                    {
                        m *= 1000;
                        index--;
                    }
                }
            }
            if (unit == null)
                unit = "";
            // An index outside 0..16 means the magnitude is beyond the table's ends; e.g. 1e30
            // reaches index 18, so the plain double is printed with no prefix.
            if (index < 0 || index > 16)
                return n.ToString() + " " + unit;
            // Builds a custom format with one "0" per integer digit of m (one to three), then "."
            // and enough decimals that the digit total equals digs. digs++ accounts for the "." in
            // the string length; e.g. m = 12.3 with digs = 3 goes "00", "00.", "00.0".
            if (digs > 0)
            {
                string s;
                s = "0";
                if (Math.Abs(m) >= 10)
                    s += "0";
                if (Math.Abs(m) >= 100)
                    s += "0";
                if (digs > s.Length)
                {
                    m = Math.Round(m, digs - s.Length);
                    s += ".";
                    digs++;
                }
                for (int i = s.Length; i < digs; i++)
                    s += "0";
                // Index 8 is the space in the table, so no prefix letter is written.
                if (index == 8)
                    return m.ToString(s) + " " + unit;
                return m.ToString(s) + " " + units.Substring(index, 1) + unit;
            }
            else
            {
                if (index == 8)
                    return m.ToString() + " " + unit;
                return m.ToString() + " " + units.Substring(index, 1) + unit;
            }
        }

        /// <summary>
        /// Strings that fail to parse count as ordered. Trailing text (MoreExists) does not count
        /// as a failure, so "5 V" compares as 5.
        /// </summary>
        public static bool NumericStringsOrdered(string s1, string s2)
        {
            // Returns true if s1 is less than or equal to s2.
            // Could be a subtraction function, but we just need this.
            double n1, n2;
            if ((ParseEngineeringNumber(out n1, s1) < 0) || (ParseEngineeringNumber(out n2, s2) < 0))
                return true;
            return (n1 <= n2);
        }

        public static void SkipWhiteSpace(string s, ref int index)
        {
            while ((index < s.Length) && Char.IsWhiteSpace(s[index]))
                index++;
        }

        /// <summary>
        /// A "\r\n" pair, a lone "\r" or a lone "\n" each count as one line and reset the column;
        /// other whitespace only advances the column.
        /// </summary>
        public static void SkipWhiteSpace(string s, ref int index, ref int line_number, ref int col_number)
        {
            bool b;
            b = true;
            while ((index < s.Length) && b)
            {
                // The length check guarantees that IndexOf's two-character range fits inside s.
                if (((index + 1) < s.Length) && (s.IndexOf("\r\n", index, 2) == index))
                {
                    index += 2;
                    line_number++;
                    col_number = 0;
                    b = true;
                }
                else if (s[index] == '\r' || s[index] == '\n')
                {
                    index++;
                    line_number++;
                    col_number = 0;
                    b = true;
                }
                else if (Char.IsWhiteSpace(s[index]))
                {
                    index++;
                    col_number++;
                    b = true;
                }
                else
                    b = false;
            }
        }

        /// <summary>
        /// Starts line and column counting at zero, discarding them afterwards.
        /// </summary>
        public static ParseResult ParseEngineeringNumber(out double result, string s, ref int index, string[] units, ref int units_index)
        {
            int line_number = 0;
            int col_number = 0;
            return ParseEngineeringNumber(out result, s, ref index, units, out units_index, ref line_number, ref col_number);
        }

        public static ParseResult ParseEngineeringNumber(out double result, string s, ref int index, ref int line_number, ref int col_number)
        {
            int units_index;
            return ParseEngineeringNumber(out result, s, ref index, null, out units_index, ref line_number, ref col_number);
        }

        public static ParseResult ParseEngineeringNumber(out double result, string s, ref int index)
        {
            int units_index;
            int line_number = 0;
            int col_number = 0;
            return ParseEngineeringNumber(out result, s, ref index, null, out units_index, ref line_number, ref col_number);
        }

        /// <summary>
        /// Parses from the start and allows only trailing spaces, not tabs or newlines; anything
        /// else after a good number gives MoreExists.
        /// </summary>
        public static ParseResult ParseEngineeringNumber(out double result, string s, string[] units, out int units_index)
        {
            int index = 0;
            int line_number = 0;
            int col_number = 0;
            ParseResult r = ParseEngineeringNumber(out result, s, ref index, units, out units_index, ref line_number, ref col_number);
            while ((index < s.Length) && (s[index] == ' '))
                index++;
            if ((r == ParseResult.OK) && (index != s.Length))
                return ParseResult.MoreExists;
            return r;
        }

        /// <summary>
        /// With no unit list, "12 x" stops after "12": the space is given back and the 'x' remains,
        /// so the result is MoreExists.
        /// </summary>
        public static ParseResult ParseEngineeringNumber(out double result, string s)
        {
            int index = 0;
            int units_index;
            int line_number = 0;
            int col_number = 0;
            ParseResult r = ParseEngineeringNumber(out result, s, ref index, null, out units_index, ref line_number, ref col_number);
            while ((index < s.Length) && (s[index] == ' '))
                index++;
            if ((r == ParseResult.OK) && (index != s.Length))
                return ParseResult.MoreExists;
            return r;
        }

        // Parse a string of the form "[+-][0-9.[0-9]][eE[+-][0-9.[0-9]]]" returning...
        //      ParseResult.OK
        //      ParseResult.MissingUnits
        //
        public static ParseResult ParseEngineeringNumber(out double result, string s, ref int index, string[] units, out int units_index, ref int line_number, ref int col_number)
        {
            int sign;
            int ix;
            int ln;
            int cn;
            int int_result;
            ParseResult pr;
            double exp_result;
            double fraction_result;
            int exp_sign;
            int fraction_end;
            int digits_start;
            int post_adj;
            double power;

            // Works on the copies ix, ln and cn, so index, line_number and col_number are written
            // back only when the parse returns OK; on failure the caller's position is unchanged.
            units_index = -1;
            ix = index;
            ln = line_number;
            cn = col_number;

            // Read sign...
            sign = TestForSign(s, ref ix, ref ln, ref cn);

            // Read before decimal part as integer...
            if ((ix < s.Length) && (s[ix] != '.'))
            {
                digits_start = ix;
                pr = ParseIntegerValue(out int_result, s, ref ix, ref ln, ref cn);
                // The value comes from double.TryParse on the consumed digits, not from
                // int_result, which only serves to advance ix. With no digits, the substring is
                // empty, TryParse fails and result is 0.
                double.TryParse(s.Substring(digits_start, ix - digits_start), NumberStyles.Integer, CultureInfo.InvariantCulture, out result);
                if (pr != ParseResult.OK)
                    return pr;
            }
            else
                result = 0;

            // Check for after decimal part...
            if ((ix < s.Length) && s[ix] == '.')
            {
                cn++;
                ix++;
                // fraction_end scans ahead so the digit count is known; "3." with nothing after it
                // fails with EndOfString.
                fraction_end = ix;
                pr = ParseIntegerValue(out int_result, s, ref fraction_end, ref cn);
                if (pr != ParseResult.OK)
                    return pr;
                double.TryParse(s.Substring(ix, fraction_end - ix), NumberStyles.Integer, CultureInfo.InvariantCulture, out fraction_result);
                // The sign was consumed earlier, so the fraction is added to the magnitude before
                // the sign is applied. Worked: "-2.75" gives 2, then fraction_result 75 at 10^(ix
                // - fraction_end) = 10^-2 adds 0.75, then × -1 gives -2.75; leading zeros count,
                // so ".05" adds 5 × 10^-2.
                result += fraction_result * Math.Pow(10, ix - fraction_end);
                ix = fraction_end;
            }

            // Mix in sign from pre-number value...
            result *= sign;

            // Check for exponent portion...
            if ((ix < s.Length) && ((s[ix] == 'e') || (s[ix] == 'E')))
            {
                // An 'E' right after the mantissa is always read as the exponent marker, so the
                // exa prefix needs a space: "5E3" is 5000, "5E" fails with EndOfString, and "5 E"
                // is 5e18.
                cn++;
                ix++;
                exp_sign = 1;
                if ((ix < s.Length) && ((s[ix] == '+') || (s[ix] == '-')))
                {
                    if (s[ix] == '-')
                        exp_sign = -1;
                    ix++;
                    cn++;
                }
                if (ix >= s.Length)
                    return ParseResult.EndOfString;
                pr = ParseIntegerValue(out int_result, s, ref ix, ref cn);
                // The exponent comes from the int parse, with its own optional sign, so it must
                // fit in an int.
                exp_result = int_result;
                if (pr != ParseResult.OK)
                    return pr;
                result *= Math.Pow(10, exp_result * exp_sign);
            }
            // post_adj counts the spaces skipped after the number, so they can be given back when
            // no prefix or unit follows; for "12 V" with no units, index ends at 2, right after
            // the digits.
            post_adj = 0;

            // Skip optional space...
            while ((ix < s.Length) && (s[ix] == ' '))
            {
                ix++;
                cn++;
                post_adj++;
            }

            // If there is anything here...
            if (ix < s.Length)
            {
                // Check for engineering units...
                power = 0;
                // An unknown character leaves power 0 and ix in place, so it is left for the unit
                // match or the caller.
                switch (s[ix])
                {
                    case 'y':
                        power = -24;
                        break;
                    case 'z':
                        power = -21;
                        break;
                    case 'a':
                        power = -18;
                        break;
                    case 'f':
                        power = -15;
                        break;
                    case 'p':
                        power = -12;
                        break;
                    case 'n':
                        power = -9;
                        break;
                    case 'u':
                        power = -6;
                        break;
                    case 'm':
                        power = -3;
                        break;
                    case 'k':
                        power = 3;
                        break;
                    case 'M':
                        power = 6;
                        break;
                    case 'G':
                        power = 9;
                        break;
                    case 'T':
                        power = 12;
                        break;
                    case 'P':
                        power = 15;
                        break;
                    case 'E':
                        power = 18;
                        break;
                    case 'Z':
                        power = 21;
                        break;
                    case 'Y':
                        power = 24;
                        break;

                    default:
                        break;
                }
                // A unit that starts with a prefix letter is the unit, unless a unit follows the prefix...
                if (UnitAt(s, ix, units) && !UnitAt(s, ix + 1, units))
                    power = 0;
                // With units {"m"}, "5 m" keeps power 0 and reads the unit, while "5 mm" sees a
                // unit at both letters, so the first 'm' is milli and the result is 0.005 with
                // unit "m".
                result *= Math.Pow(10, power);

                // Adjust if the power was not zero...
                if (power != 0)
                {
                    // Only a consumed prefix advances ix; a letter that stands as the unit stays
                    // so the unit loop below can match it.
                    ix++;
                    cn++;
                    post_adj = 0;
                }
            }

            // If units have been listed...
            if (units != null)
            {
                // If the string is empty, we use the first units.
                if ((s.Length == ix) && (units.Length == 1))
                    units_index = 0;
                else
                {
                    // Units are tried in list order and the first match at ix wins; MissingUnits
                    // is returned only when the last one fails. A match clears post_adj, so spaces
                    // before the unit stay consumed. A single-unit list implies its unit at end of
                    // text ("5" with {"V"}), while "5" with {"V", "A"} is MissingUnits.
                    for (int u = 0; u < units.Length; u++)
                    {
                        if ((ix + units[u].Length <= s.Length) && (s.IndexOf(units[u], ix, units[u].Length) == ix))
                        {
                            units_index = u;
                            ix += units[u].Length;
                            cn += units[u].Length;
                            post_adj = 0;
                            break;
                        }
                        else if (u == units.Length - 1)
                            return ParseResult.MissingUnits;
                    }
                }
            }

            // Done...
            index = ix - post_adj;
            line_number = ln;
            col_number = cn - post_adj;
            return ParseResult.OK;
        }

        /// <summary>
        /// True when any listed unit occurs exactly at index; the length check keeps IndexOf in
        /// range, so a non-empty unit past the end gives false.
        /// </summary>
        static bool UnitAt(string s, int index, string[] units)
        {
            if (units != null)
                foreach (string unit in units)
                    if ((index + unit.Length <= s.Length) && (s.IndexOf(unit, index, unit.Length) == index))
                        return true;
            return false;
        }

        // Parse a string of the form "[+-][0-9]" and return ParseResult.OK...
        //
        public static ParseResult ParseIntegerValue(out int result, string s, ref int index, ref int line_number, ref int col_number)
        {
            int ix;
            int ln;
            int cn;

            // Skips whitespace, counting lines, before the integer, and writes the position back
            // only on OK.
            ix = index;
            ln = line_number;
            cn = col_number;
            SkipWhiteSpace(s, ref ix, ref ln, ref cn);

            ParseResult r = ParseIntegerValue(out result, s, ref ix, ref cn);
            if (r != ParseResult.OK)
                return r;
            index = ix;
            line_number = ln;
            col_number = cn;
            return ParseResult.OK;
        }

        // Parse a string of the form "[+-][0-9]" and return ParseResult.OK...
        //
        public static ParseResult ParseIntegerValue(out int result, string s, ref int index, ref int col_number)
        {
            int ix;
            int cn;
            int sign;

            ix = index;
            cn = col_number;
            result = 0;

            // Read sign...
            sign = TestForSign(s, ref ix, ref cn);

            // Read in part as an integer...
            if (ix >= s.Length)
                return ParseResult.EndOfString;
            // Zero digits still return OK with result 0 and index just past any sign, so "1ex"
            // reads exponent 0; EndOfString arises only when nothing follows the sign.
            while ((ix < s.Length) && Char.IsDigit(s[ix]))
            {
                result = result * 10 + (s[ix] - '0');
                cn++;
                ix++;
            }
            result *= sign;
            index = ix;
            col_number = cn;
            return ParseResult.OK;
        }

        public static int TestForSign(string s, ref int index, ref int line_number, ref int col_number)
        {
            // Whitespace is skipped first, so "  -3" yields -1 with index on the '3'.
            SkipWhiteSpace(s, ref index, ref line_number, ref col_number);
            return TestForSign(s, ref index, ref col_number);
        }

        public static int TestForSign(string s, ref int index, ref int col_number)
        {
            int sign;

            sign = 1;
            // At most one '+' or '-' is consumed; otherwise 1 is returned and index is unchanged.
            if (index < s.Length)
            {
                if (s[index] == '-' || s[index] == '+')
                {
                    if (s[index] == '-')
                        sign = -1;
                    col_number++;
                    index++;
                }
            }
            return sign;
        }
        #endregion

        #region Private data...
        /// <summary>
        /// The handler receives the parser itself, so it can read Value or Tag.
        /// </summary>
        public delegate void ValueChangedEvent(NumericParser np);
        /// <summary>
        /// Created only when the constructor receives a control, and disposed along with that
        /// control.
        /// </summary>
        private ErrorProvider ep;
        private string[] unit_list;
        private System.Windows.Forms.Control the_control;
        /// <summary>
        /// Starts at 0 and changes only through Value, SetValue or a successful validation.
        /// </summary>
        private double the_value;
        private int the_digits;
        private double minimum_value;
        private double maximum_value;
        /// <summary>
        /// Off by default; minimum_value and maximum_value both start at 0.
        /// </summary>
        private bool limit_values;
        #endregion
    }
}
