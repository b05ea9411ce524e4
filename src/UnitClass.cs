using System.Collections.Generic;

namespace BrivaNia
{
    /// <summary>
    /// A HART unit class (e.g. Temperature, code 0x40) and the units listed under it.
    /// </summary>
    public class UnitClass
    {
        public string type;
        public uint typeNumber;
        public List<Units> types = new List<Units>();

        public UnitClass(string type, uint typeNumber)
        {
            this.type = type;
            this.typeNumber = typeNumber;
        }

        public void add(Units unit)
        {
            types.Add(unit);
        }
    }

    /// <summary>
    /// One HART unit: its display text and its unit code.
    /// </summary>
    public class Units
    {
        public string unitType;
        public uint unitID;

        public Units(string unitType, uint unitID)
        {
            this.unitType = unitType;
            this.unitID = unitID;
        }
    }
}
