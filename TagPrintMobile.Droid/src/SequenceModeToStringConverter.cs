namespace TagPrintMobile.Droid
{
    #region

    using System;
    using System.Globalization;

    using Cirrious.CrossCore.Converters;

    using TagPrintMobile.Core.Sequence;

    #endregion

    /// <summary>
    ///     The sequence mode to string value converter.
    /// </summary>
    public class SequenceModeToStringConverter : MvxValueConverter<SequenceMode, string>
    {
        #region Methods

        /// <summary>
        /// The convert.
        /// </summary>
        /// <param name="value">
        /// The value.
        /// </param>
        /// <param name="targetType">
        /// The target type.
        /// </param>
        /// <param name="parameter">
        /// The parameter.
        /// </param>
        /// <param name="culture">
        /// The culture.
        /// </param>
        /// <returns>
        /// The <see cref="string"/>.
        /// </returns>
        /// <exception cref="ArgumentOutOfRangeException">
        /// </exception>
        protected override string Convert(SequenceMode value, Type targetType, object parameter, CultureInfo culture)
        {
            // Each label starts with its mode's name so that ConvertBack can map it back by
            // prefix. Any new SequenceMode needs a case here, or conversion throws.
            switch (value)
            {
                case SequenceMode.Base8:
                    return "Base8 (0-7)";
                case SequenceMode.Base10:
                    return "Base10 (0-9)";
                case SequenceMode.Base16:
                    return "Base16 (0-9, A-F)";
                case SequenceMode.Base26:
                    return "Base26 (A-Z)";
                case SequenceMode.Base36:
                    return "Base36 (0-9,A-Z)";
                default:
                    throw new ArgumentOutOfRangeException("value");
            }
        }

        /// <summary>
        /// The convert back.
        /// </summary>
        /// <param name="value">
        /// The value.
        /// </param>
        /// <param name="targetType">
        /// The target type.
        /// </param>
        /// <param name="parameter">
        /// The parameter.
        /// </param>
        /// <param name="culture">
        /// The culture.
        /// </param>
        /// <returns>
        /// The <see cref="SequenceMode"/>.
        /// </returns>
        /// <exception cref="ArgumentOutOfRangeException">
        /// </exception>
        protected override SequenceMode ConvertBack(string value, Type targetType, object parameter, CultureInfo culture)
        {
            // Prefix order is safe because no name is a prefix of another ("Base8" does not match
            // "Base16"). A null value throws before any check runs.
            if (value.StartsWith("Base8"))
                return SequenceMode.Base8;
            if (value.StartsWith("Base10"))
                return SequenceMode.Base10;
            if (value.StartsWith("Base16"))
                return SequenceMode.Base16;
            if (value.StartsWith("Base26"))
                return SequenceMode.Base26;
            if (value.StartsWith("Base36"))
                return SequenceMode.Base36;
            // Text that starts with no known mode name is rejected rather than falling back to a
            // default mode.
            throw new ArgumentOutOfRangeException("value");
        }

        #endregion
    }
}
