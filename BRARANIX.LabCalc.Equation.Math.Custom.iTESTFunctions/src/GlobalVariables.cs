/*
 * Holds fixed numeric tables as public static fields and has no methods. The arrays are built
 * once, when the class is first used, and other code reads them by index. The integer fields pick
 * a block of the three-dimensional table, while the separate tcS_ arrays use their own layout.
 */
using BRARANIX.LabCalc.Equation.Math.Custom;
using System;
using Microsoft.VisualBasic;

namespace BRARANIX.LabCalc.Equation.Math.Custom
{
    /// <summary>
    /// The Visual Basic StandardModule attribute lets Visual Basic callers use these fields without
    /// the class prefix.
    /// </summary>
    [Microsoft.VisualBasic.CompilerServices.StandardModule]
    public sealed class GlobalVariables
    {
        /// <summary>
        /// These values index the first dimension of tc_coef: 0 for K, 1 for J, 2 for T, in the
        /// order of its commented blocks.
        /// </summary>
        public static int K_TC = 0;
        public static int J_TC = 1;
        public static int T_TC = 2;
        /// <summary>
        /// S_TC equals 3, one past the last block of tc_coef, so it cannot index that table; the
        /// tcS_ arrays are kept apart from it.
        /// </summary>
        public static int S_TC = 3;
        /// <summary>
        /// The dimensions are type, row and column: three blocks of eight rows with five values
        /// each. In every block the fifth column rises down the rows, for example from -270 to
        /// 911.811 in the K block.
        /// </summary>
        public static double[,,] tc_coef = new double[3, 8, 5]
    {
        // The K-Type thermocouple coefficients.
        {
            {1.10607D * 1.0E+06, -4.9675D * 1.0E+10, 1.14708D * 1.0E+15, -0.00645782D, -270},
            {320939D, -1.83443D * 1.0E+09, 6.17105D * 1.0E+12, -0.00643963D, -259.411},
            {121274D, -1.15989D * 1.0E+08, 7.82312D * 1.0E+10, -0.00632268D, -237.096},
            {58575D, -1.19496D * 1.0E+07, 2.03467D * 1.0E+09, -0.00578481D, -193.25},
            {33405.4D, -1.6896D * 1.0E+06, 1.07971D * 1.0E+08, -0.00382995D, -109.209},
            {23862D, 117909D, -2.26712D * 1.0E+06, 0.00196027D, 48.5292},
            {24662.4D, -92361.8D,2.37341D * 1.0E+06,0.00909134D,223.865},
            {25167.5D,56158.1D,2.78748D * 1.0E+06,0.0377955D,911.811}
        },
        // The J-Type thermocouple coefficients.
        {
            {51876.7D,-1.64749D * 1.0E+7, 5.83735D * 1.0E+9,-0.00809560D, -210},
            {36677.1D,-4780380D, 7.92D * 1.0E+8,-0.00737318D, -178.921},
            {27322.8D,-1440920D, 1.21833D * 1.0E+8,-0.00585057D, -131.363},
            {21845.8D,-439217D, 2.17857D*1.0E+7,-0.00290946D, -60.3677},
            {18927.1D,-110138D, 4.48225D*1.0E+6,0.00243904D,47.2432},
            {17978.7D,10837.9D,-177978D,0.011611D,215.034},
            {18132.3D,-11036.5D,-2.46335D * 1.0E+6, 0.0226799D, 415.125},
            {16722.10D, -100069D, 2.23971D * 1.0E+6, 0.0350545D, 633.147}
        },
        // The T-Type thermocouple coefficients.
        {
            {860757D, -5.50812D * 1.0E+10,2.13676D * 1.0E+15, -0.00625759D, -270},
            {339081D, -3.00419D * 1.0E+9, 1.82799D * 1.0E+13, -0.00624693D, -264.496},
            {157764D, -3.24753D * 1.0E+8, 5.24058D * 1.0E+11, -0.00618652D, -250.946},
            {85090.6D,-4.00922D * 1.0E+7, 1.87771D * 1.0E+10, -0.00597185D,-226.859},
            {55024.9D, -8.91332D * 1.0E+6, 1.42313D * 1.0E+9, -0.00532956D, -183.776},
            {36337.7D, -2.34829D * 1.0E+6, 1.71456D * 1.0E+8, -0.00364106D, -109.424},
            {25871.9D, -664947D, 2.2291D * 1.0E+7, -0.0000506865D, -1.29422},
            {19402.1D, -192272D, 3.59989D * 1.0E+6, 0.00769212D, 169.51}
        }
    };
        /// <summary>
        /// Three rows of four values each, the same count of rows as the blocks in tc_coef.
        /// </summary>
        public static double[,] coef = new double[3, 4]
     {
            {6.65829E-08D, 0.0000394486D, 0.000000024541D, -0.0000000000913087D},
            {-0.00000002128839, 0.0000503824, 0.0000000297284, -0.0000000000691111},
            {0.000000178186, 0.0000386555, 0.0000000398973, 0.0000000000194986}
     };
        /// <summary>
        /// Five ascending values, so they bound four intervals, the same count as the columns of
        /// tcS_Rcoef.
        /// </summary>
        public static double[] tcS_Vrange = new double[5] { -0.000235, 0.001874, 0.010332, 0.017536, 0.018693 };
        /// <summary>
        /// Five ascending entries, the same length as tcS_Vrange.
        /// </summary>
        public static double[] tcS_Trange = new double[5] { -50, 250, 1064, 1664.5, 1768.1 };
        /// <summary>
        /// Ten rows by four columns, with zeros padding the shorter columns: the first two columns
        /// use all ten rows, the third uses six and the fourth uses five.
        /// </summary>
        public static double[,] tcS_Rcoef = new double[,] {   
            {   0.0,                 12.91507177,         -80.87801117,        53338.75126 },
            {   184949.46,           146629.8863,         162157.3104,         -1.235892298E+07 },
            { - 8.00504062E+07,    - 1.534713402E+07,   - 8.536869453E+06,     1.092657613E+09 },
            {   1.0223743E+11,       3.145945973E+09,     4.719686976E+08,   - 4.265693686E+10 },
            { - 1.52248592E+14,    - 4.163257839E+11,   - 1.441693666E+10,     6.24720542E+11 },
            {   1.88821343E+17,      3.187963771E+13,     2.08161889E+11,      0.0 },
            { - 1.59085941E+20,    - 1.2916375E+15,       0.0,                 0.0 },
            {   8.2302788E+22,       2.183475087E+16,     0.0,                 0.0 },
            { - 2.34181944E+25,    - 1.447379511E+17,     0.0,                 0.0 },
            {   2.7978626E+27,       8.211272125E+18,     0.0,                 0.0 }
        };
        /// <summary>
        /// Fifteen ascending values; the sixth entry, at index 5, is exactly zero.
        /// </summary>
        public static double[] tcS_ref = new double[] { -0.000236,-0.000194,-0.000150, -0.000103, -0.000053, 0, 0.000055, 0.000113,
                                   0.000173, 0.000235, 0.000299, 0.000365, 0.000433, 0.000502, 0.000573 };
    }
}
