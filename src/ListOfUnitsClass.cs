using System;
using System.Collections.Generic;

namespace BrivaNia
{
    /// <summary>
    /// Fixed table of unit classes and their unit codes, built once in the constructor. There are
    /// two views of the same data: unitList lists every unit under its class, and unitToClass maps
    /// a unit code back to a class position. The two can disagree for codes that appear under more
    /// than one class.
    /// </summary>
    public class ListOfUnitsClass
    {
        /// <summary>
        /// The position of a class in this list matters more than its class code. unitToClass
        /// stores positions, so inserting, removing or reordering a class here shifts every lookup
        /// that points past it.
        /// </summary>
        public List<UnitClass> unitList = new List<UnitClass>();
        /// <summary>
        /// Indexed directly by the 8-bit unit code, so 256 slots cover every possible byte. Each
        /// value is a position in unitList, not a class code. For example, bar (code 0x07) maps to
        /// 2, and unitList[2] is the class with code 0x41. Slots never written keep the default 0,
        /// which is the same position as "Not Used"/"None"/"Unknown"/"Special". An unlisted code
        /// therefore cannot be told apart from those four.
        /// </summary>
        public UInt32[] unitToClass = new UInt32[256];

        /// <summary>
        /// The class list must be fully built before any unitList[n].add call below, because those
        /// calls index into it by position. The unitToClass assignments run in source order, so
        /// when a code is assigned more than once, the last block to write it decides its class.
        /// </summary>
        public ListOfUnitsClass()
        {
            // Position 0. This is also the class every unassigned unit code falls back to, through
            // the zero default in unitToClass.
            unitList.Add(new UnitClass("Device Variable Not Classified", 0x00));      // Class code 0
            unitList.Add(new UnitClass("Temperature", 0x40));                        // Class code 64
            unitList.Add(new UnitClass("Pressure", 0x41));                           // Class code 65
            unitList.Add(new UnitClass("Volumetric Flow", 0x42));                    // Class code 66
            unitList.Add(new UnitClass("Velocity", 0x43));                           // Class code 67
            unitList.Add(new UnitClass("Volume", 0x44));                             // Class code 68
            unitList.Add(new UnitClass("Length", 0x45));                             // Class code 69
            unitList.Add(new UnitClass("Time", 0x46));                               // Class code 70
            unitList.Add(new UnitClass("Mass", 0x47));                               // Class code 71
            unitList.Add(new UnitClass("Mass Flow", 0x48));                          // Class code 72
            unitList.Add(new UnitClass("Mass Per Volume", 0x49));                    // Class code 73
            unitList.Add(new UnitClass("Viscosity", 0x4A));                          // Class code 74
            unitList.Add(new UnitClass("Angular Velocity", 0x4B));                   // Class code 75
            // Position 13 (Area). No block below adds units here, and no unitToClass entry is set
            // to 13, so this class always stays empty.
            unitList.Add(new UnitClass("Area", 0x4C));                               // Class code 76
            unitList.Add(new UnitClass("Energy (Work)", 0x4D));                      // Class code 77
            unitList.Add(new UnitClass("Force", 0x4E));                              // Class code 78
            unitList.Add(new UnitClass("Power", 0x4F));                              // Class code 79
            unitList.Add(new UnitClass("Frequency", 0x50));                          // Class code 80
            unitList.Add(new UnitClass("Analytical", 0x51));                         // Class code 81
            unitList.Add(new UnitClass("Capacitence", 0x52));                        // Class code 82
            unitList.Add(new UnitClass("Electromotive Force/Electric Potential", 0x53)); // Class code 83
            unitList.Add(new UnitClass("Current", 0x54));                            // Class code 84
            unitList.Add(new UnitClass("Resistance", 0x55));                         // Class code 85
            unitList.Add(new UnitClass("Angle", 0x56));                              // Class code 86
            unitList.Add(new UnitClass("Conductance", 0x57));                        // Class code 87
            unitList.Add(new UnitClass("Volume Per Volume", 0x58));                  // Class code 88
            unitList.Add(new UnitClass("Volume Per Mass", 0x59));                    // Class code 89
            unitList.Add(new UnitClass("Concentration", 0x5A));                      // Class code 90
            // Class codes jump from 0x5A to 0x61 here, but positions stay contiguous. Turbidity is
            // position 28 and Miscellaneous is 29, so the list cannot be indexed by class code
            // minus 0x40.
            unitList.Add(new UnitClass("Turbidity", 0x61));                          // Class code 97
            unitList.Add(new UnitClass("Miscellaneous", 0x6F));                      // Class code 111

            // Class 0 (Not Used, None, Unknown, Special)
            unitList[0].add(new Units("Not Used", 0xFA));      // Unit code 250
            // Writing 0 here matches the array default. The line only records that these four
            // codes belong to position 0 on purpose.
            unitToClass[0xFA] = 0;
            unitList[0].add(new Units("None", 0xFB));         // Unit code 251
            unitToClass[0xFB] = 0;
            unitList[0].add(new Units("Unknown", 0xFC));       // Unit code 252
            unitToClass[0xFC] = 0;
            unitList[0].add(new Units("Special", 0xFD));       // Unit code 253
            unitToClass[0xFD] = 0;

            // Class 64 (Temperature)
            unitList[1].add(new Units("°C", 0x20));      // Unit code 32
            unitToClass[0x20] = 1;
            unitList[1].add(new Units("°F", 0x21));      // Unit code 33
            unitToClass[0x21] = 1;
            unitList[1].add(new Units("°R", 0x22));      // Unit code 34
            unitToClass[0x22] = 1;
            unitList[1].add(new Units("Kelvin(K)", 0x23)); // Unit code 35
            unitToClass[0x23] = 1;

            // Class 65 (Pressure)
            unitList[2].add(new Units("inH2O", 0x01));      // Unit code 1
            unitToClass[0x01] = 2;
            unitList[2].add(new Units("inHg", 0x02));      // Unit code 2
            unitToClass[0x02] = 2;
            unitList[2].add(new Units("ftH2O", 0x03));      // Unit code 3
            unitToClass[0x03] = 2;
            unitList[2].add(new Units("mmH2O", 0x04));      // Unit code 4
            unitToClass[0x04] = 2;
            unitList[2].add(new Units("mmHg", 0x05));      // Unit code 5
            unitToClass[0x05] = 2;
            unitList[2].add(new Units("psi", 0x06));      // Unit code 6
            unitToClass[0x06] = 2;
            unitList[2].add(new Units("bar", 0x07));      // Unit code 7
            unitToClass[0x07] = 2;
            unitList[2].add(new Units("mbar", 0x08));      // Unit code 8
            unitToClass[0x08] = 2;
            unitList[2].add(new Units("g/cm²", 0x09));      // Unit code 9
            unitToClass[0x09] = 2;
            unitList[2].add(new Units("kg/cm²", 0x0A));      // Unit code 10
            unitToClass[0x0A] = 2;
            unitList[2].add(new Units("pascals", 0x0B));      // Unit code 11
            unitToClass[0x0B] = 2;
            unitList[2].add(new Units("kilopascals", 0x0C));   // Unit code 12
            unitToClass[0x0C] = 2;
            unitList[2].add(new Units("Torr", 0x0D));      // Unit code 13
            unitToClass[0x0D] = 2;
            unitList[2].add(new Units("atmospheres", 0x0E));   // Unit code 14
            unitToClass[0x0E] = 2;
            unitList[2].add(new Units("inH2O(60°F)", 0x91));  // Unit code 145
            unitToClass[0x91] = 2;
            // First use of a code that is shared across classes. 0xAA is later written again for
            // positions 3, 10, 11, 15, 21, 22, 27, 28 and 29. Only the last write, 29, survives in
            // unitToClass, while unitList keeps all of these entries.
            unitList[2].add(new Units("cmH2O(4°C)", 0xAA));  // Unit code 170
            unitToClass[0xAA] = 2;
            unitList[2].add(new Units("mH2O(4°C)", 0xAB));   // Unit code 171
            unitToClass[0xAB] = 2;
            unitList[2].add(new Units("cmHg", 0xAC));   // Unit code 172
            unitToClass[0xAC] = 2;
            unitList[2].add(new Units("lb/ft²", 0xAD));   // Unit code 173
            unitToClass[0xAD] = 2;
            unitList[2].add(new Units("hPa", 0xAE));   // Unit code 174
            unitToClass[0xAE] = 2;
            // Codes 0xAF through 0xB5 listed under pressure are written again in the volumetric
            // flow block. Their unitToClass value ends as 3, not 2.
            unitList[2].add(new Units("psia", 0xAF));   // Unit code 175
            unitToClass[0xAF] = 2;
            unitList[2].add(new Units("kg/m²", 0xB0));   // Unit code 176
            unitToClass[0xB0] = 2;
            unitList[2].add(new Units("ftH2O(4°C)", 0xB1));  // Unit code 177
            unitToClass[0xB1] = 2;
            unitList[2].add(new Units("ftH2O(60°F)", 0xB2)); // Unit code 178
            unitToClass[0xB2] = 2;
            unitList[2].add(new Units("mHg", 0xB3));  // Unit code 179
            unitToClass[0xB3] = 2;
            unitList[2].add(new Units("Mpsi", 0xB4));  // Unit code 180
            unitToClass[0xB4] = 2;
            unitList[2].add(new Units("oz/in2", 0xB5));  // Unit code 181
            unitToClass[0xB5] = 2;
            unitList[2].add(new Units("megapascal", 0xED));  // Unit code 237
            unitToClass[0xED] = 2;
            unitList[2].add(new Units("inH2O(4°C)", 0xEE));  // Unit code 238
            unitToClass[0xEE] = 2;
            unitList[2].add(new Units("mmH2O(4°C)", 0xEF));  // Unit code 239
            unitToClass[0xEF] = 2;

            // Class 66 (Volumetric Flow)
            unitList[3].add(new Units("ft³/min", 0x0F));  // Unit code 15
            unitToClass[0x0F] = 3;
            unitList[3].add(new Units("gal/min", 0x10));  // Unit code 16
            unitToClass[0x10] = 3;
            unitList[3].add(new Units("l/min", 0x11));  // Unit code 17
            unitToClass[0x11] = 3;
            unitList[3].add(new Units("gal(UK)/min", 0x12)); // Unit code 18
            unitToClass[0x12] = 3;
            unitList[3].add(new Units("m³/h", 0x13));  // Unit code 19
            unitToClass[0x13] = 3;
            unitList[3].add(new Units("gal/s", 0x16));  // Unit code 22
            unitToClass[0x16] = 3;
            unitList[3].add(new Units("Mgal/d", 0x17));  // Unit code 23
            unitToClass[0x17] = 3;
            unitList[3].add(new Units("L/s", 0x18));  // Unit code 24
            unitToClass[0x18] = 3;
            unitList[3].add(new Units("Ml/d", 0x19));  // Unit code 25
            unitToClass[0x19] = 3;
            unitList[3].add(new Units("ft³/s", 0x1A));  // Unit code 26
            unitToClass[0x1A] = 3;
            unitList[3].add(new Units("ft³/d", 0x1B));  // Unit code 27
            unitToClass[0x1B] = 3;
            unitList[3].add(new Units("m³/s", 0x1C));  // Unit code 28
            unitToClass[0x1C] = 3;
            unitList[3].add(new Units("m³/d", 0x1D));  // Unit code 29
            unitToClass[0x1D] = 3;
            unitList[3].add(new Units("gal(UK)/h", 0x1E)); // Unit code 30
            unitToClass[0x1E] = 3;
            unitList[3].add(new Units("gal(UK)/d", 0x1F)); // Unit code 31
            unitToClass[0x1F] = 3;
            unitList[3].add(new Units("Nm³/h", 0x79));  // Unit code 121
            unitToClass[0x79] = 3;
            unitList[3].add(new Units("Nl/h", 0x7A));  // Unit code 122
            unitToClass[0x7A] = 3;
            unitList[3].add(new Units("SCF³/min", 0x7B));  // Unit code 123
            unitToClass[0x7B] = 3;
            unitList[3].add(new Units("ft³/h", 0x82));  // Unit code 130
            unitToClass[0x82] = 3;
            unitList[3].add(new Units("m³/min", 0x83));  // Unit code 131
            unitToClass[0x83] = 3;
            unitList[3].add(new Units("bbl/s", 0x84));  // Unit code 132
            unitToClass[0x84] = 3;
            unitList[3].add(new Units("bbl/min", 0x85));  // Unit code 133
            unitToClass[0x85] = 3;
            unitList[3].add(new Units("bbl/h", 0x86));  // Unit code 134
            unitToClass[0x86] = 3;
            unitList[3].add(new Units("bbl/d", 0x87));  // Unit code 135
            unitToClass[0x87] = 3;
            unitList[3].add(new Units("gal/h", 0x88));  // Unit code 136
            unitToClass[0x88] = 3;
            unitList[3].add(new Units("gal(UK)/s", 0x89)); // Unit code 137
            unitToClass[0x89] = 3;
            unitList[3].add(new Units("L/h", 0x8A));  // Unit code 138
            unitToClass[0x8A] = 3;
            // From here to 0xB5 this block overwrites unitToClass entries that the pressure block
            // set. For 0xAF–0xB5 this is the final value, so a reverse lookup of psia (0xAF)
            // returns position 3.
            unitList[3].add(new Units("bbl-beer/s", 0xAA)); // Unit code 170
            unitToClass[0xAA] = 3;
            unitList[3].add(new Units("bbl-beer/min", 0xAB)); // Unit code 171
            unitToClass[0xAB] = 3;
            unitList[3].add(new Units("bbl-beer/h", 0xAC)); // Unit code 172
            unitToClass[0xAC] = 3;
            unitList[3].add(new Units("bbl-beer/d", 0xAD)); // Unit code 173
            unitToClass[0xAD] = 3;
            unitList[3].add(new Units("Nl/d", 0xAE));  // Unit code 174
            unitToClass[0xAE] = 3;
            unitList[3].add(new Units("Nl/min", 0xAF));  // Unit code 175
            unitToClass[0xAF] = 3;
            unitList[3].add(new Units("Nl/s", 0xB0));  // Unit code 176
            unitToClass[0xB0] = 3;
            unitList[3].add(new Units("Sl/d", 0xB1));  // Unit code 177
            unitToClass[0xB1] = 3;
            unitList[3].add(new Units("Sl/h", 0xB2));  // Unit code 178
            unitToClass[0xB2] = 3;
            unitList[3].add(new Units("Sl/min", 0xB3));  // Unit code 179
            unitToClass[0xB3] = 3;
            unitList[3].add(new Units("Sl/s", 0xB4));  // Unit code 180
            unitToClass[0xB4] = 3;
            unitList[3].add(new Units("Nm³/d", 0xB5));  // Unit code 181
            unitToClass[0xB5] = 3;
            unitList[3].add(new Units("Nm³/min", 0xB6));  // Unit code 182
            unitToClass[0xB6] = 3;
            unitList[3].add(new Units("Nm³/s", 0xB7));  // Unit code 183
            unitToClass[0xB7] = 3;
            unitList[3].add(new Units("SCF/d", 0xB8));  // Unit code 184
            unitToClass[0xB8] = 3;
            unitList[3].add(new Units("SCF/h", 0xB9));  // Unit code 185
            unitToClass[0xB9] = 3;
            unitList[3].add(new Units("SCF/s", 0xBA));  // Unit code 186
            unitToClass[0xBA] = 3;
            unitList[3].add(new Units("Sm³/d", 0xBB));  // Unit code 187
            unitToClass[0xBB] = 3;
            unitList[3].add(new Units("Sm³/h", 0xBC));  // Unit code 188
            unitToClass[0xBC] = 3;
            unitList[3].add(new Units("Sm³/min", 0xBD)); // Unit code 189
            unitToClass[0xBD] = 3;
            unitList[3].add(new Units("Sm³/s", 0xBE)); // Unit code 190
            unitToClass[0xBE] = 3;
            unitList[3].add(new Units("gal/d", 0xEB)); // Unit code 235
            unitToClass[0xEB] = 3;

            // Class 67 (Velocity)
            unitList[4].add(new Units("ft/s ", 0x14));    // Unit code 20
            unitToClass[0x14] = 4;
            unitList[4].add(new Units("m/s ", 0x15));    // Unit code 21
            unitToClass[0x15] = 4;
            unitList[4].add(new Units("in/s ", 0x72));    // Unit code 114
            unitToClass[0x72] = 4;
            unitList[4].add(new Units("in/min", 0x73));    // Unit code 115
            unitToClass[0x73] = 4;
            unitList[4].add(new Units("ft/min", 0x74));    // Unit code 116
            unitToClass[0x74] = 4;
            unitList[4].add(new Units("m/h ", 0x78));    // Unit code 120
            unitToClass[0x78] = 4;

            // Class 68 (Volume)
            unitList[5].add(new Units("gallons(gal)", 0x28)); // Unit code 40
            unitToClass[0x28] = 5;
            unitList[5].add(new Units("liters(L)", 0x29)); // Unit code 41
            unitToClass[0x29] = 5;
            unitList[5].add(new Units("gal(UK)", 0x2A));// Unit code 42
            unitToClass[0x2A] = 5;
            unitList[5].add(new Units("cubic meters", 0x2B));  // Unit code 43
            unitToClass[0x2B] = 5;
            unitList[5].add(new Units("barrels(bbl)", 0x2E));  // Unit code 46
            unitToClass[0x2E] = 5;
            unitList[5].add(new Units("bushels(bu)", 0x6E));   // Unit code 110
            unitToClass[0x6E] = 5;
            unitList[5].add(new Units("cubic yards", 0x6F));   // Unit code 111
            unitToClass[0x6F] = 5;
            unitList[5].add(new Units("cubic feet", 0x70));    // Unit code 112
            unitToClass[0x70] = 5;
            unitList[5].add(new Units("cubic inches", 0x71));  // Unit code 113
            unitToClass[0x71] = 5;
            unitList[5].add(new Units("liquid barrel", 0x7C)); // Unit code 124
            unitToClass[0x7C] = 5;
            unitList[5].add(new Units("Nm³", 0xA6));    // Unit code 166
            unitToClass[0xA6] = 5;
            unitList[5].add(new Units("SCF", 0xA8));    // Unit code 168
            unitToClass[0xA8] = 5;
            unitList[5].add(new Units("hectoliters", 0xEC));  // Unit code 236
            unitToClass[0xEC] = 5;

            // Class 69 (Length)
            unitList[6].add(new Units("feet(ft)", 0x2C)); // Unit code 44
            unitToClass[0x2C] = 6;
            unitList[6].add(new Units("meters(m)", 0x2D));  // Unit code 45
            unitToClass[0x2D] = 6;
            unitList[6].add(new Units("inches(in)", 0x2F));  // Unit code 47
            unitToClass[0x2F] = 6;
            unitList[6].add(new Units("centimeters", 0x30)); // Unit code 48
            unitToClass[0x30] = 6;
            unitList[6].add(new Units("milimeters", 0x31));  // Unit code 49
            unitToClass[0x31] = 6;

            // Class 70 (Time)
            unitList[7].add(new Units("minutes(min)", 0x32)); // Unit code 50
            unitToClass[0x32] = 7;
            unitList[7].add(new Units("seconds(s)", 0x33));  // Unit code 51
            unitToClass[0x33] = 7;
            unitList[7].add(new Units("hours(h)", 0x34));    // Unit code 52
            unitToClass[0x34] = 7;
            unitList[7].add(new Units("days(day)", 0x35));   // Unit code 53
            unitToClass[0x35] = 7;

            // Class 71 (Mass)
            unitList[8].add(new Units("grams(g)", 0x3C));     // Unit code 60
            unitToClass[0x3C] = 8;
            unitList[8].add(new Units("kilograms", 0x3D));  // Unit code 61
            unitToClass[0x3D] = 8;
            unitList[8].add(new Units("metric tons", 0x3E));   // Unit code 62
            unitToClass[0x3E] = 8;
            unitList[8].add(new Units("pounds(lb)", 0x3F));  // Unit code 63
            unitToClass[0x3F] = 8;
            // Unit codes and class codes are separate number spaces. Unit code 0x40 (short tons)
            // belongs to position 8, even though 0x40 is also the class code stored for position
            // 1.
            unitList[8].add(new Units("short tons", 0x40));    // Unit code 64
            unitToClass[0x40] = 8;
            unitList[8].add(new Units("long tons", 0x41));     // Unit code 65
            unitToClass[0x41] = 8;
            unitList[8].add(new Units("ounce(oz)", 0x7D));   // Unit code 125
            unitToClass[0x7D] = 8;

            // Class 72 (Mass Flow)
            unitList[9].add(new Units("g/s", 0x46));    // Unit code 70
            unitToClass[0x46] = 9;
            unitList[9].add(new Units("g/min", 0x47));    // Unit code 71
            unitToClass[0x47] = 9;
            unitList[9].add(new Units("g/h", 0x48));    // Unit code 72
            unitToClass[0x48] = 9;
            unitList[9].add(new Units("kg/s", 0x49));    // Unit code 73
            unitToClass[0x49] = 9;
            unitList[9].add(new Units("kg/min", 0x4A));    // Unit code 74
            unitToClass[0x4A] = 9;
            unitList[9].add(new Units("kg/h", 0x4B));    // Unit code 75
            unitToClass[0x4B] = 9;
            unitList[9].add(new Units("kg/d", 0x4C));    // Unit code 76
            unitToClass[0x4C] = 9;
            unitList[9].add(new Units("t/min", 0x4D));    // Unit code 77
            unitToClass[0x4D] = 9;
            unitList[9].add(new Units("t/h", 0x4E));    // Unit code 78
            unitToClass[0x4E] = 9;
            unitList[9].add(new Units("t/d", 0x4F));    // Unit code 79
            unitToClass[0x4F] = 9;
            unitList[9].add(new Units("lb/s", 0x50));   // Unit code 80
            unitToClass[0x50] = 9;
            unitList[9].add(new Units("lb/min", 0x51));   // Unit code 81
            unitToClass[0x51] = 9;
            unitList[9].add(new Units("lb/h", 0x52));   // Unit code 82
            unitToClass[0x52] = 9;
            unitList[9].add(new Units("lb/d", 0x53));   // Unit code 83
            unitToClass[0x53] = 9;
            unitList[9].add(new Units("ton/min", 0x54));  // Unit code 84
            unitToClass[0x54] = 9;
            unitList[9].add(new Units("ton/h", 0x55));   // Unit code 85
            unitToClass[0x55] = 9;
            unitList[9].add(new Units("ton/d", 0x56));   // Unit code 86
            unitToClass[0x56] = 9;
            unitList[9].add(new Units("ton(UK)/h", 0x57)); // Unit code 87
            unitToClass[0x57] = 9;
            unitList[9].add(new Units("ton(UK)/d", 0x58)); // Unit code 88
            unitToClass[0x58] = 9;

            // Class 73 (Mass Per Volume)
            unitList[10].add(new Units("SG ", 0x5A));       // Unit code 90
            unitToClass[0x5A] = 10;
            unitList[10].add(new Units("g/cm³", 0x5B));     // Unit code 91
            unitToClass[0x5B] = 10;
            unitList[10].add(new Units("kg/m³", 0x5C));     // Unit code 92
            unitToClass[0x5C] = 10;
            unitList[10].add(new Units("lb/gal", 0x5D));    // Unit code 93
            unitToClass[0x5D] = 10;
            unitList[10].add(new Units("lb/ft³", 0x5E));    // Unit code 94
            unitToClass[0x5E] = 10;
            unitList[10].add(new Units("g/mL", 0x5F));      // Unit code 95
            unitToClass[0x5F] = 10;
            unitList[10].add(new Units("kg/L", 0x60));      // Unit code 96
            unitToClass[0x60] = 10;
            unitList[10].add(new Units("g/L", 0x61));       // Unit code 97
            unitToClass[0x61] = 10;
            unitList[10].add(new Units("lb/in³", 0x62));    // Unit code 98
            unitToClass[0x62] = 10;
            unitList[10].add(new Units("ton/yd³", 0x63));   // Unit code 99
            unitToClass[0x63] = 10;
            unitList[10].add(new Units("°Tw ", 0x64));      // Unit code 100
            unitToClass[0x64] = 10;
            unitList[10].add(new Units("B° ", 0x66));      // Unit code 102
            unitToClass[0x66] = 10;
            unitList[10].add(new Units("B° (light)", 0x67));   // Unit code 103
            unitToClass[0x67] = 10;
            unitList[10].add(new Units("Degrees API", 0x68));  // Unit code 104
            unitToClass[0x68] = 10;
            unitList[10].add(new Units("µg/L", 0x92));    // Unit code 146
            unitToClass[0x92] = 10;
            unitList[10].add(new Units("µg/m³", 0x93));   // Unit code 147
            unitToClass[0x93] = 10;
            unitList[10].add(new Units("% consistency", 0x94)); // Unit code 148
            unitToClass[0x94] = 10;
            // 0xAA, 0xAB and 0xAC are each written again in later blocks. After this block they
            // read 10, but that value does not last.
            unitList[10].add(new Units("mg/L", 0xAA));    // Unit code 170
            unitToClass[0xAA] = 10;
            unitList[10].add(new Units("mg/m³", 0xAB));   // Unit code 171
            unitToClass[0xAB] = 10;
            unitList[10].add(new Units("t/m³", 0xAC));    // Unit code 172
            unitToClass[0xAC] = 10;

            // Class 74 (Viscosity)
            unitList[11].add(new Units("centistokes", 0x36)); // Unit code 54
            unitToClass[0x36] = 11;
            unitList[11].add(new Units("centipoise", 0x37));  // Unit code 55
            unitToClass[0x37] = 11;
            // The shared code 0xAA gets position 11 here, and a later block overwrites it again.
            unitList[11].add(new Units("Pascal second", 0xAA)); // Unit code 170
            unitToClass[0xAA] = 11;

            // Class 75 (Angular Velocity)
            unitList[12].add(new Units("deg/s", 0x75)); // Unit code 117
            unitToClass[0x75] = 12;
            unitList[12].add(new Units("rps ", 0x76)); // Unit code 118
            unitToClass[0x76] = 12;
            unitList[12].add(new Units("rpm ", 0x77)); // Unit code 119
            unitToClass[0x77] = 12;

            // Class 77 (Energy (Work))
            unitList[14].add(new Units("newton meter", 0x45));   // Unit code 69
            unitToClass[0x45] = 14;
            unitList[14].add(new Units("deka therm", 0x59));   // Unit code 89
            unitToClass[0x59] = 14;
            unitList[14].add(new Units("ft lbf", 0x7E));      // Unit code 126
            unitToClass[0x7E] = 14;
            unitList[14].add(new Units("kilowatt hour", 0x80));   // Unit code 128
            unitToClass[0x80] = 14;
            unitList[14].add(new Units("megacalorie", 0xA2));    // Unit code 162
            unitToClass[0xA2] = 14;
            unitList[14].add(new Units("megajoule", 0xA4));    // Unit code 164
            unitToClass[0xA4] = 14;
            unitList[14].add(new Units("Btu ", 0xA5));      // Unit code 165
            unitToClass[0xA5] = 14;

            // Class 78 (Force)
            unitList[15].add(new Units("Newton(N)", 0x44));   // Unit code 68
            unitToClass[0x44] = 15;
            unitList[15].add(new Units("kilo Newton", 0xAA));// Unit code 170
            unitToClass[0xAA] = 15;

            // Class 79 (Power)
            unitList[16].add(new Units("kilowatt", 0x7F));    // Unit code 127
            unitToClass[0x7F] = 16;
            unitList[16].add(new Units("horsepower", 0x81)); // Unit code 129
            unitToClass[0x81] = 16;
            unitList[16].add(new Units("Mcal(th)/h", 0x8C));// Unit code 140
            unitToClass[0x8C] = 16;
            unitList[16].add(new Units("MJ/h ", 0x8D));    // Unit code 141
            unitToClass[0x8D] = 16;
            unitList[16].add(new Units("Btu/h ", 0x8E));    // Unit code 142
            unitToClass[0x8E] = 16;
            // 0xAB–0xAE are written again in later blocks. Only 0xAD and 0xAE are rewritten by the
            // resistance block; the others keep changing after that.
            unitList[16].add(new Units("MJ/d ", 0xAB));    // Unit code 171
            unitToClass[0xAB] = 16;
            unitList[16].add(new Units("MMBtu/s", 0xAC));  // Unit code 172
            unitToClass[0xAC] = 16;
            unitList[16].add(new Units("MMBtu/h", 0xAD));  // Unit code 173
            unitToClass[0xAD] = 16;
            unitList[16].add(new Units("MMBtu/d", 0xAE));  // Unit code 174
            unitToClass[0xAE] = 16;

            // Class 80 (Frequency)
            unitList[17].add(new Units("hertz(Hz)", 0x26)); // Unit code 38
            unitToClass[0x26] = 17;

            // Class 81 (Analytical)
            unitList[18].add(new Units("percent", 0x39));  // Unit code 57
            unitToClass[0x39] = 18;
            unitList[18].add(new Units("pH", 0x3B));       // Unit code 59
            unitToClass[0x3B] = 18;
            unitList[18].add(new Units("% st q ", 0x96));  // Unit code 150
            unitToClass[0x96] = 18;
            unitList[18].add(new Units("°P ", 0xA0));      // Unit code 160
            unitToClass[0xA0] = 18;
            unitList[18].add(new Units("%LEL", 0xA1));    // Unit code 161
            unitToClass[0xA1] = 18;

            // Class 82 (Capacitence)
            unitList[19].add(new Units("picofarads", 0x99)); // Unit code 153
            unitToClass[0x99] = 19;

            // Class 83 (Electromotive Force/Electric Potential)
            unitList[20].add(new Units("millivolts", 0x24)); // Unit code 36
            unitToClass[0x24] = 20;
            unitList[20].add(new Units("volts", 0x3A));      // Unit code 58
            unitToClass[0x3A] = 20;

            // Class 84 (Current)
            unitList[21].add(new Units("milliamperes", 0x27)); // Unit code 39
            unitToClass[0x27] = 21;
            unitList[21].add(new Units("nanoamperes", 0xAA));  // Unit code 170
            unitToClass[0xAA] = 21;
            unitList[21].add(new Units("microamperes", 0xAB));  // Unit code 171
            unitToClass[0xAB] = 21;

            // Class 85 (Resistance)
            unitList[22].add(new Units("Ω ", 0x25));      // Unit code 37
            unitToClass[0x25] = 22;
            unitList[22].add(new Units("kΩ ", 0xA3));    // Unit code 163
            unitToClass[0xA3] = 22;
            unitList[22].add(new Units("MΩ ", 0xAA));    // Unit code 170
            unitToClass[0xAA] = 22;
            unitList[22].add(new Units("Ω cm ", 0xAB));  // Unit code 171
            unitToClass[0xAB] = 22;
            unitList[22].add(new Units("kΩ cm", 0xAC));  // Unit code 172
            unitToClass[0xAC] = 22;
            unitList[22].add(new Units("MΩ cm", 0xAD));  // Unit code 173
            unitToClass[0xAD] = 22;
            unitList[22].add(new Units("mΩ ", 0xAE));    // Unit code 174
            unitToClass[0xAE] = 22;

            // Class 86 (Angle)
            unitList[23].add(new Units("degrees", 0x8F)); // Unit code 143
            unitToClass[0x8F] = 23;
            unitList[23].add(new Units("radian", 0x90));  // Unit code 144
            unitToClass[0x90] = 23;

            // Class 87 (Conductance)
            unitList[24].add(new Units("microsiemens", 0x38)); // Unit code 56
            unitToClass[0x38] = 24;
            unitList[24].add(new Units("mS/cm", 0x42));     // Unit code 66
            unitToClass[0x42] = 24;
            unitList[24].add(new Units("µS/cm", 0x43));     // Unit code 67
            unitToClass[0x43] = 24;

            // Class 88 (Volume Per Volume)
            unitList[25].add(new Units("vol%", 0x95));     // Unit code 149
            unitToClass[0x95] = 25;
            unitList[25].add(new Units("mL/L", 0x9A));     // Unit code 154
            unitToClass[0x9A] = 25;
            unitList[25].add(new Units("µL/L", 0x9B));     // Unit code 155
            unitToClass[0x9B] = 25;

            // Class 89 (Volume Per Mass)
            unitList[26].add(new Units("°Bg", 0x6B)); // Unit code 107
            unitToClass[0x6B] = 26;
            unitList[26].add(new Units("ft³/lb", 0x98)); // Unit code 152
            unitToClass[0x98] = 26;

            // Class 90 (Concentration)
            unitList[27].add(new Units("percent", 0x39));   // Unit code 57
            unitToClass[0x39] = 27;
            unitList[27].add(new Units("°Bx ", 0x65));      // Unit code 101
            unitToClass[0x65] = 27;
            unitList[27].add(new Units("% weight ", 0x69)); // Unit code 105
            unitToClass[0x69] = 27;
            unitList[27].add(new Units("% vol ", 0x6A));    // Unit code 106
            unitToClass[0x6A] = 27;
            unitList[27].add(new Units("proof/vol", 0x6C));// Unit code 108
            unitToClass[0x6C] = 27;
            unitList[27].add(new Units("proof/mass", 0x6D));// Unit code 109
            unitToClass[0x6D] = 27;
            unitList[27].add(new Units("ppm", 0x8B));       // Unit code 139
            unitToClass[0x8B] = 27;
            unitList[27].add(new Units("ppb", 0xA9));       // Unit code 169
            unitToClass[0xA9] = 27;
            unitList[27].add(new Units("ppth", 0xAA));     // Unit code 170
            unitToClass[0xAA] = 27;

            // Class 97 (Turbidity)
            unitList[28].add(new Units("FNU", 0xAA)); // Unit code 170
            unitToClass[0xAA] = 28;
            unitList[28].add(new Units("FTU", 0xAB)); // Unit code 171
            unitToClass[0xAB] = 28;
            unitList[28].add(new Units("NTU", 0xAC)); // Unit code 172
            unitToClass[0xAC] = 28;

            // Class 111 (Miscellaneous)
            unitList[29].add(new Units("%", 0x39)); // Unit code 57
            unitToClass[0x39] = 29;
            unitList[29].add(new Units("dB", 0x9C)); // Unit code 156
            unitToClass[0x9C] = 29;
            unitList[29].add(new Units("g/mol", 0xAA)); // Unit code 170
            unitToClass[0xAA] = 29;
        }
    }
}
