// Does the calling program's part: creates each class and prints every answer it gives.
using GARTATRO.BLL;
using GARTATRO.Model;
using System;

// Creates each of the three licence classes and hands everything one of them returns to Show,
// which prints it. LS_OA01 passes null in place of font spacing, so Show skips the spacing line
// for it.
LS_OA01 oa01 = new LS_OA01();
Show("LS_OA01", oa01.OA01yrfjkyrddeyg59(), oa01.componentsBL(), null, oa01.date_dsgse329ewqdfssre05d(), oa01.sqlserverTime());
LS_OA01_2 oa01_2 = new LS_OA01_2();
Show("LS_OA01_2", oa01_2.OA01yrfjkyrddeyg59(), oa01_2.componentsBL(), oa01_2.strFontsize(), oa01_2.date_dsgse329ewqdfssre05d(), oa01_2.sqlserverTime());
LSOA01 lsoa01 = new LSOA01();
Show("LSOA01", lsoa01.OA01yrfjkyrddeyg59(), lsoa01.ComponentsBL(), lsoa01.Fontsize(), lsoa01.DateDsgse329ewqdfssre05d(), lsoa01.SqlServerTime());

static void Show(string name, ls_OA01info info, string[] components, string[] font, string days, string time)
{
    Console.WriteLine(name + ": " + info.company + ", licensed staff " + info.staffnum + ", Ver " + info.Ver + ", end date " + info.enddate);
    // The key is empty when the staff count is over the licensed number, as the tests show, so an
    // empty key prints as "(empty)" rather than a blank.
    Console.WriteLine("  key: " + (info.strstaffnum == "" ? "(empty)" : info.strstaffnum));
    // Only LS_OA01 is tested to fill a second key, so this line is printed only when one is set.
    if (info.strstaffnum2 != null)
        Console.WriteLine("  key 2: " + info.strstaffnum2);
    Console.WriteLine("  components: " + string.Join(", ", components));
    if (font != null)
        Console.WriteLine("  font spacing: " + string.Join(", ", font));
    Console.WriteLine("  days left: " + days);
    Console.WriteLine("  server time: " + time);
}
