/*
 * Sorts fixed title lists with TitleComparer under each value of the bNaturalSort setting and
 * checks the resulting order.
 */
using System.Collections.Generic;
using Roboreader;
using Xunit;

namespace Roboreader.Tests
{
    public class TitleComparerTests
    {
        private static List<string> Sorted(bool natural, params string[] titles)
        {
            // TitleComparer goes by this shared setting, so it is saved here and put back in
            // finally, leaving other tests unaffected even if sorting throws.
            bool saved = Roboreader.Properties.Settings.Default.bNaturalSort;
            Roboreader.Properties.Settings.Default.bNaturalSort = natural;
            try
            {
                List<string> list = new List<string>(titles);
                list.Sort(new TitleComparer());
                return list;
            }
            finally
            {
                Roboreader.Properties.Settings.Default.bNaturalSort = saved;
            }
        }

        [Fact]
        public void NaturalSortOrdersNumbersByValue()
        {
            Assert.Equal(new[] { "Page 2", "Page 007", "Page 10", "Page 10a", "Pages" }, Sorted(true, "Page 10", "Pages", "Page 10a", "Page 2", "Page 007"));
        }

        [Fact]
        public void OrdinalSortComparesCharacters()
        {
            // Ordinal order puts uppercase before lowercase and compares digits one at a time, so
            // "10" comes before "2".
            Assert.Equal(new[] { "Page 10", "Page 2", "page 1" }, Sorted(false, "page 1", "Page 2", "Page 10"));
        }
    }
}
