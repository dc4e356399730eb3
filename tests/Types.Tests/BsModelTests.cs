using System;
using xLab.BsModel;
using xLab.Enums;
using Xunit;

namespace Types.Tests
{
    public class BsModelTests
    {
        // Every eBsAdditions name the xLab.Common DTOs pass to BSModel.FromType in their static
        // field initialisers, with the text of the row it stands for. A name FromType has no entry
        // for would fail every DTO type at first use.
        [Theory]
        [InlineData("<Select>", "Select select SELECT tSelect SelectSampleType SelectText MINUS_TWO")]
        [InlineData("<New>", "New tNew NewSampleType NewText NewPhysician MINUS_ONE")]
        [InlineData("<Default>", "Default tDefault DefaultSampleType DefaultText DefaultPhysician MINUS_THREE")]
        [InlineData("", "None tNone NoneSampleType NoneText NoPhysician Empty")]
        [InlineData("All", "All ALL AllPhysician")]
        public void FromType_gives_the_text_of_every_row_name_the_dtos_use(string text, string names)
        {
            foreach (var name in names.Split(' '))
                Assert.Equal(text, BSModel.FromType((eBsAdditions)Enum.Parse(typeof(eBsAdditions), name)));
        }
    }
}
