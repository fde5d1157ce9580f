using Dbasic;
using Dbasic.EnhancedControls;

namespace Dbasic
{
    public partial class b4p
    {
        private string __main_menuc4_click()
        {

            try
            {
                __main_buttonsave_click();
                __main_menuc1.Checked = bool.Parse("false".ToLower(cul));
                __main_menuc2.Checked = bool.Parse("false".ToLower(cul));
                __main_menuc3.Checked = bool.Parse("false".ToLower(cul));
                __main_menuc4.Checked = bool.Parse("true".ToLower(cul));
                __main_menuc5.Checked = bool.Parse("false".ToLower(cul));
                __main_menuc6.Checked = bool.Parse("false".ToLower(cul));
                __main_menuc7.Checked = bool.Parse("false".ToLower(cul));
                __main_menuc8.Checked = bool.Parse("false".ToLower(cul));
				__main_buttonload_click();

                return "";
            }
            catch (System.Exception e)
            {
                ShowError(e, "_main_menuc4_click");
                return "";
            }
        }

        private string __main_combospelltable_selectionchanged(string var__main_index, string var__main_value)
        {
            string fileName = "";
            string counterText = "";
            string line = "";
            string rawLine = "";

            double limit, counter;

            try
            {
                __main_listboxspellsa.Items.Clear();
                fileName = var__main_value + ".gcs";
                htStreams.Add((object)"_main_c2", (object)new CStreamReader((System.IO.Path.Combine(b4pdir, fileName)), System.Text.Encoding.UTF8));
                counterText = "1";
                for (limit = 1000, counter = counterText == "" ? 0 : double.Parse(counterText, cul); counter <= limit; )
                {
                    string __tempVar__ = ((System.IO.StreamReader)(htStreams["_main_c2"])).ReadLine();
                    rawLine = __tempVar__;
                    line = __tempVar__ == null ? ("@eof@") : (rawLine);
                    if (LCompareEqual(line, "@eof@"))
                    {
                        break;
                    }
                    line = line + " (" + Other.SubString(var__main_value, (0), (2));
                    line = line + Other.SubString(var__main_value, (int)((var__main_value).Length - (1)), (1));
                    line = line + ")";
                    __main_listboxspellsa.Items.Add(line);
                    double __t__;
                    counter = __t__ = counter + 1; counterText = __t__.ToString(cul);
                }
                if (htStreams.Contains((object)"_main_c2"))
                {
                    ((IStream)(htStreams["_main_c2"])).Close();
                    htStreams.Remove((object)"_main_c2");
                    System.GC.Collect();
                }
                __main_dispspellslevel();

                return "";
            }
            catch (System.Exception e)
            {
                ShowError(e, "_main_combospelltable_selectionchanged");
                return "";

            }
        }
    }
}
