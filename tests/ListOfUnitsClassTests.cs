/*
 * Checks that unitToClass maps each unit code in unitList to the index of a class whose list holds
 * that code.
 */
using System.Linq;
using BrivaNia;
using Xunit;

public class ListOfUnitsClassTests
{
    [Fact]
    public void EveryListedUnitCodeMapsBackToAClassThatListsIt()
    {
        var units = new ListOfUnitsClass();
        var wrong = units.unitList.SelectMany(c => c.types).Select(u => u.unitID)
            .Where(code => !units.unitList[(int)units.unitToClass[code]].types.Any(u => u.unitID == code))
            .Distinct();
        Assert.Empty(wrong);
    }
}
