// The app's resource ids (its R), one for each resource under Resources, with the AppCompat layout it uses.
namespace Dune2019AdvancedCombatAndroid
{
    public partial class Resource
    {
        public partial class Drawable
        {
            public const int BlackStar = 0x7f020000;
            public const int Emperor = 0x7f020001;
            public const int EmperorStar = 0x7f020002;
            public const int Fremen = 0x7f020003;
            public const int FremenStar = 0x7f020004;
            public const int GreyRectangle = 0x7f020005;
            public const int Imperial = 0x7f020006;
            public const int ImperialStar = 0x7f020007;
            public const int Sandworm = 0x7f020008;
            public const int SandwormUnfolded = 0x7f020009;
        }
        public partial class Layout
        {
            public const int activity_main = 0x7f030000;
            public const int support_simple_spinner_dropdown_item = 0x7f030001;
        }
        public partial class Array
        {
            public const int normal_perdayval13 = 0x7f040000;
            public const int normal_perdayval15 = 0x7f040001;
            public const int normal_perdayval17 = 0x7f040002;
            public const int normal_perdayval20 = 0x7f040003;
            public const int star_perdayval0 = 0x7f040004;
            public const int star_perdayval3 = 0x7f040005;
            public const int star_perdayval5 = 0x7f040006;
            public const int star_perdayval7 = 0x7f040007;
        }
        public partial class String
        {
            public const int app_title = 0x7f050000;
        }
        public partial class Style
        {
            public const int AppTheme = 0x7f060000;
        }
        public partial class Id
        {
            public const int bNormMinus = 0x7f070000;
            public const int bNormPlus = 0x7f070001;
            public const int bSpiceMinus = 0x7f070002;
            public const int bSpicePlus = 0x7f070003;
            public const int bStarMinus = 0x7f070004;
            public const int bStarPlus = 0x7f070005;
            public const int image1_1 = 0x7f070006;
            public const int image1_2 = 0x7f070007;
            public const int image1_3 = 0x7f070008;
            public const int image2_1 = 0x7f070009;
            public const int image2_2 = 0x7f07000a;
            public const int image2_3 = 0x7f07000b;
            public const int image3_1 = 0x7f07000c;
            public const int image3_2 = 0x7f07000d;
            public const int image3_3 = 0x7f07000e;
            public const int image4_1 = 0x7f07000f;
            public const int image4_2 = 0x7f070010;
            public const int image4_3 = 0x7f070011;
            public const int image5_1 = 0x7f070012;
            public const int image5_2 = 0x7f070013;
            public const int image5_3 = 0x7f070014;
            public const int imageNorm = 0x7f070015;
            public const int imageSpice = 0x7f070016;
            public const int imageStar = 0x7f070017;
            public const int label1_1 = 0x7f070018;
            public const int label1_2 = 0x7f070019;
            public const int label1_3 = 0x7f07001a;
            public const int label2_1 = 0x7f07001b;
            public const int label2_2 = 0x7f07001c;
            public const int label2_3 = 0x7f07001d;
            public const int label3_1 = 0x7f07001e;
            public const int label3_2 = 0x7f07001f;
            public const int label3_3 = 0x7f070020;
            public const int label4_1 = 0x7f070021;
            public const int label4_2 = 0x7f070022;
            public const int label4_3 = 0x7f070023;
            public const int label5_1 = 0x7f070024;
            public const int label5_2 = 0x7f070025;
            public const int label5_3 = 0x7f070026;
            public const int labelForces = 0x7f070027;
            public const int spinnerNorm = 0x7f070028;
            public const int spinnerSpice = 0x7f070029;
            public const int spinnerStar = 0x7f07002a;
            public const int tbEmp = 0x7f07002b;
            public const int tbFre = 0x7f07002c;
            public const int tbIx = 0x7f07002d;
            public const int tbStd = 0x7f07002e;
        }
    }
}
