/*
 * Checks how DateTimeHelper writes a date's parts in Chinese numerals: the year goes digit by
 * digit, so 2021 gives 二零二一, while the month and day are read as whole numbers, so 12 gives 十二 and
 * 21 gives 二十一, with no 一 before a leading 十.
 */
using System;
using OSTReportManager.PlanningReport;
using Xunit;

namespace OSTReportManager.Tests
{
    public class DateTimeHelperTests
    {
        [Fact]
        public void YearIsReadDigitByDigit()
        {
            Assert.Equal("二零二一", DateTimeHelper.GetUpperYear(new DateTime(2021, 1, 1)));
        }

        /// <summary>
        /// A month of 10 must give 十 alone, and 12 must give 十二, not 一十二.
        /// </summary>
        [Theory]
        [InlineData(5, "五")]
        [InlineData(10, "十")]
        [InlineData(12, "十二")]
        public void MonthIsReadAsANumber(int month, string expected)
        {
            Assert.Equal(expected, DateTimeHelper.GetUpperMonth(new DateTime(2021, month, 1)));
        }

        /// <summary>
        /// The day cases cover a teen, a twenties day and a round ten; 30 gives 三十 with no trailing
        /// 零.
        /// </summary>
        [Theory]
        [InlineData(7, "七")]
        [InlineData(15, "十五")]
        [InlineData(21, "二十一")]
        [InlineData(30, "三十")]
        public void DayIsReadAsANumber(int day, string expected)
        {
            Assert.Equal(expected, DateTimeHelper.GetUpperDay(new DateTime(2021, 1, day)));
        }
    }
}
