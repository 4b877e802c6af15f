/*
 * Builds the "first - last" record range text for a paging footer from three bound integers:
 * current page, rows per page and a record count. Any other number or type of inputs yields an
 * empty string.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace VideoOS.RestrictedMedia.Plugin.SC.Views.Converters
{
    public class PageInfoConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            if (values.Length == 3 && values[0] is int && values[1] is int && values[2] is int)
            {
                // CurrentPage, CurrentRowsPerPage and TotalRecords
                int currentPage = (int)values[0];
                int currentRowsPerPage = (int)values[1];
                int totalRecords = (int)values[2];
                int firstRecord;
                int lastRecord;

                if (currentRowsPerPage == 0 && totalRecords == 0)
                {
                    firstRecord = lastRecord = 0;
                }
                else
                {
                    // The page index is zero-based here: page 2 with 10 rows per page and a count
                    // of 7 gives first 2*10+1 = 21 and last 2*10+7 = 27, so the text is "21 - 27".
                    firstRecord = currentPage * currentRowsPerPage + 1;
                    // When the count is 0 the last value is page*(rows+1), so page 2 with 10 rows
                    // gives 22.
                    lastRecord = totalRecords == 0 ? currentPage * (currentRowsPerPage + 1) : currentPage * currentRowsPerPage + totalRecords;
                }
                return string.Format(CultureInfo.CurrentCulture, "{0} - {1}", firstRecord, lastRecord);                
            }
            else
            {
                return string.Empty;
            }
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
