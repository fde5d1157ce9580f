/*
 * Builds a one-line combat summary for the weapon named in var__main_wname and fills row
 * var__main_wgdex of var__main_weapongrid with the same figures split into columns. It reads the
 * first 16 lines of that weapon's .gcw file into var__main_weapontable. It then scans the rows the
 * character's level unlocks for codes that set attacks, parries and special abilities. These are
 * combined with var__main_attexp lookups by strength or dexterity, with var__main_magicplus, and
 * with tags in column 3 of var__main_weapons. The text ends up in var__main_wresult.
 * var__main_magicplus and var__main_nonprof are reset along the way, so callers must set them
 * again before the next call.
 */
using System;
using System.IO;

namespace Dbasic
{
    public partial class b4p
    {
        /// <summary>
        /// Returns "" both on success and after an error, so callers read the outcome from
        /// var__main_wresult and var__main_weapongrid, not from the return value. Before the call,
        /// var__main_wname, var__main_wgdex, var__main_level and the stat fields must hold numeric
        /// strings or "", because every numeric step parses them with cul and treats "" as 0.
        /// </summary>
        private string __main_weaponcalcgrid()
        {
            // Every number in this method lives in a string and is parsed again at each use. Most
            // of the locals below only hold one table cell for a null check before IndexOf, so one
            // cell may be read under many names.
            string a = "";
            string ai = "";
            string b = "";
            string c = "";
            string d = "";
            string e = "";
            string g = "";
            string i = "";
            string m = "";
            string o = "";
            string p = "";
            string r = "";
            string s = "";
            string t = "";
            string v = "";
            string w = "";
            string x = "";
            string y = "";
            string z = "";
            string aa = "";
            string ab = "";
            string ac = "";
            string ad = "";
            string af = "";
            string ag = "";
            string ah = "";
            string aj = "";
            string ak = "";
            string al = "";
            string am = "";
            string an = "";
            string ao = "";
            string ap = "";
            string aq = "";
            string ar = "";
            string @as = "";
            string at = "";
            string au = "";
            string av = "";
            string aw = "";
            string ax = "";
            string ay = "";
            string az = "";
            string ba = "";
            string bb = "";
            string bc = "";
            string bd = "";
            string be = "";
            string bf = "";
            string bg = "";
            string bh = "";
            string bi = "";
            string bj = "";
            string bk = "";
            string bl = "";
            string bm = "";
            string bn = "";
            string bo = "";
            string bp = "";
            string bq = "";
            string br = "";
            string bs = "";
            string bt = "";
            string bu = "";
            string bv = "";
            string bw = "";
            string bx = "";
            string by = "";
            string bz = "";
            string ca = "";
            string cb = "";
            string cc = "";
            string cd = "";
            string ce = "";
            string cf = "";
            string cg = "";
            string ch = "";
            string ci = "";
            // Stays "" on every path; it is only the return value.
            string __str = "";
            try
            {
                {
                    // The name is written to column 1 before the file check, so even the "No data"
                    // path records which weapon was tried. An empty var__main_wgdex selects row 0.
                    var__main_weapongrid[Convert.ToInt32(var__main_wgdex == "" ? 0d : double.Parse(var__main_wgdex, cul)), 1] = var__main_wname;

                    // The path is relative and uses a Windows separator; it is resolved against
                    // b4pdir on the next line.
                    a = "Weapons\\" + var__main_wname + ".gcw";

                    // When the file is missing, all of the calculation is skipped and the summary
                    // becomes "No data".
                    if (File.Exists(Path.Combine(b4pdir, a)))
                    {
                        // The reader is registered in htStreams under the fixed key "_main_w1" and
                        // decodes the file as ASCII.
                        htStreams.Add("_main_w1", new CStreamReader(Path.Combine(b4pdir, a), System.Text.Encoding.ASCII));

                        // b is a string counter that doubles as the row index into
                        // var__main_weapontable, here and in the later scans.
                        b = "1";
                        {
                            // Exactly rows 1 through 16 are filled; row 0 of var__main_weapontable
                            // is never written here.
                            double f = 16d;
                            double h = b == "" ? 0d : double.Parse(b, cul);
                            for (; h <= f; h = h + 1d, b = Convert.ToString(h, cul))
                            {
                                // Once the file runs out, the remaining rows get "@eof@". That
                                // text contains none of the codes tested below and is not "M", so
                                // a short file just yields rows with no effect.
                                var__main_weapontable[Convert.ToInt32(b == "" ? 0d : double.Parse(b, cul))] = (c = ((System.IO.StreamReader)htStreams["_main_w1"]).ReadLine()) == null ? "@eof@" : c;
                            }

                            // The reader is closed and its key removed, so the next call can
                            // register "_main_w1" again.
                            if (htStreams.Contains("_main_w1"))
                            {
                                ((IStream)htStreams["_main_w1"]).Close();
                                htStreams.Remove("_main_w1");
                                GC.Collect();
                            }
                        }

                        {
                            // d is the number of table rows the current level unlocks. For
                            // example, levels 1 and 2 give 6, level 3 gives 7, and level 8 falls
                            // to the default and gives 12.
                            var __case0 = var__main_level;

                            bool __caseMatched0 = false;
                            if (__case0 == "1")
                            {
                                d = "6";
                                __caseMatched0 = true;
                            }
                            else if (__case0 == "2")
                            {
                                d = "6";
                                __caseMatched0 = true;
                            }
                            else if (__case0 == "3")
                            {
                                d = "7";
                                __caseMatched0 = true;
                            }

                            // An empty level matches no case and takes the default, which gives 0
                            // + 4 = 4 rows.
                            if (!__caseMatched0 || __case0 == "")
                            {
                                d = Convert.ToString((var__main_level == "" ? 0d : double.Parse(var__main_level, cul)) + 4d, cul);
                            }
                        }

                        // Capping d at 15 means every level from 11 upward scans rows 1 to 15. Row
                        // 16 is never scanned for codes; it is only read later as the "M" flag.
                        if ((d == "" ? 0d : double.Parse(d, cul)) > 15d)
                        {
                            d = "15";
                        }

                        // e is the attack count, kept as text because it can be a fraction such as
                        // "3/2". g holds the unlock level of a "***" row.
                        e = "0";
                        g = "0";

                        b = "1";
                        // Scans rows 1 through d. Both bounds are parsed again on every pass.
                        for (; (b == "" ? 0d : double.Parse(b, cul)) <= (d == "" ? 0d : double.Parse(d, cul)); b = Convert.ToString((b == "" ? 0d : double.Parse(b, cul)) + 1d, cul))
                        {
                            // Each check overwrites e, so the last matching code in the last
                            // matching row wins. Because "A5/4" and "A5/2" contain "A5", and
                            // "A3/2" contains "A3", a row with a fraction first sets the whole
                            // number and then the fraction further down.
                            if (((i = var__main_weapontable[Convert.ToInt32(b == "" ? 0d : double.Parse(b, cul))]) == null ? "" : i).IndexOf("A1", 0) > -1d)
                            {
                                e = "1";
                            }

                            if (((m = var__main_weapontable[Convert.ToInt32(b == "" ? 0d : double.Parse(b, cul))]) == null ? "" : m).IndexOf("A2", 0) > -1d)
                            {
                                e = "2";
                            }

                            if (((o = var__main_weapontable[Convert.ToInt32(b == "" ? 0d : double.Parse(b, cul))]) == null ? "" : o).IndexOf("A3", 0) > -1d)
                            {
                                e = "3";
                            }

                            if (((p = var__main_weapontable[Convert.ToInt32(b == "" ? 0d : double.Parse(b, cul))]) == null ? "" : p).IndexOf("A4", 0) > -1d)
                            {
                                e = "4";
                            }

                            // "A4**" also contains "A4". Such a row gives 4 attacks up to level 12
                            // and 5 above that.
                            if (((r = var__main_weapontable[Convert.ToInt32(b == "" ? 0d : double.Parse(b, cul))]) == null ? "" : r).IndexOf("A4**", 0) > -1d)
                            {
                                if ((var__main_level == "" ? 0d : double.Parse(var__main_level, cul)) > 12d)
                                {
                                    e = "5";
                                }
                            }

                            if (((s = var__main_weapontable[Convert.ToInt32(b == "" ? 0d : double.Parse(b, cul))]) == null ? "" : s).IndexOf("A5", 0) > -1d)
                            {
                                e = "5";
                            }

                            if (((t = var__main_weapontable[Convert.ToInt32(b == "" ? 0d : double.Parse(b, cul))]) == null ? "" : t).IndexOf("A6", 0) > -1d)
                            {
                                e = "6";
                            }

                            if (((v = var__main_weapontable[Convert.ToInt32(b == "" ? 0d : double.Parse(b, cul))]) == null ? "" : v).IndexOf("A5/4", 0) > -1d)
                            {
                                e = "5/4";
                            }

                            if (((w = var__main_weapontable[Convert.ToInt32(b == "" ? 0d : double.Parse(b, cul))]) == null ? "" : w).IndexOf("A3/2", 0) > -1d)
                            {
                                e = "3/2";
                            }

                            if (((x = var__main_weapontable[Convert.ToInt32(b == "" ? 0d : double.Parse(b, cul))]) == null ? "" : x).IndexOf("A5/2", 0) > -1d)
                            {
                                e = "5/2";
                            }

                            // A "***" slot adds one attack for every 4 levels past the level that
                            // slot unlocks, which is its index minus 4. For example, slot 9 at
                            // level 13 gives g = 5 and floor(8/4) = 2 extra. A fraction such as
                            // "5/4" keeps its rounds, so 2 extra make it "13/4".
                            if (((y = var__main_weapontable[Convert.ToInt32(b == "" ? 0d : double.Parse(b, cul))]) == null ? "" : y).IndexOf("***", 0) > -1d)
                            {
                                g = Convert.ToString((b == "" ? 0d : double.Parse(b, cul)) - 4d, cul);
                                z = Convert.ToString(Math.Floor(((var__main_level == "" ? 0d : double.Parse(var__main_level, cul)) - (g == "" ? 0d : double.Parse(g, cul))) / 4d), cul);
                                if (e.IndexOf("/", 0) > -1d)
                                {
                                    e = Convert.ToString(double.Parse(e.Split('/')[0], cul) + (z == "" ? 0d : double.Parse(z, cul)) * double.Parse(e.Split('/')[1], cul), cul) + "/" + e.Split('/')[1];
                                }
                                else
                                {
                                    e = Convert.ToString((e == "" ? 0d : double.Parse(e, cul)) + (z == "" ? 0d : double.Parse(z, cul)), cul);
                                }
                            }
                        }

                        // aa is the parry count. ab is the level used for the parry percentage,
                        // which a P1 code on row 7 can lower.
                        aa = "0";
                        ab = var__main_level;
                        g = "0";

                        b = "1";
                        for (; (b == "" ? 0d : double.Parse(b, cul)) <= (d == "" ? 0d : double.Parse(d, cul)); b = Convert.ToString((b == "" ? 0d : double.Parse(b, cul)) + 1d, cul))
                        {
                            // A P1 code on row 7 lowers ab to level minus 2. At level 10, for
                            // example, the ab*5 term below becomes 40 instead of 50. P codes on
                            // later rows change aa but never reset ab.
                            if (((ac = var__main_weapontable[Convert.ToInt32(b == "" ? 0d : double.Parse(b, cul))]) == null ? "" : ac).IndexOf("P1", 0) > -1d)
                            {
                                aa = "1";
                                if (LCompareEqual(b, "7"))
                                {
                                    ab = Convert.ToString((var__main_level == "" ? 0d : double.Parse(var__main_level, cul)) - 2d, cul);
                                }
                            }

                            if (((ad = var__main_weapontable[Convert.ToInt32(b == "" ? 0d : double.Parse(b, cul))]) == null ? "" : ad).IndexOf("P2", 0) > -1d)
                            {
                                aa = "2";
                            }

                            if (((af = var__main_weapontable[Convert.ToInt32(b == "" ? 0d : double.Parse(b, cul))]) == null ? "" : af).IndexOf("P3", 0) > -1d)
                            {
                                aa = "3";
                            }

                            if (((ag = var__main_weapontable[Convert.ToInt32(b == "" ? 0d : double.Parse(b, cul))]) == null ? "" : ag).IndexOf("P4", 0) > -1d)
                            {
                                aa = "4";
                            }

                            if (((ah = var__main_weapontable[Convert.ToInt32(b == "" ? 0d : double.Parse(b, cul))]) == null ? "" : ah).IndexOf("P5", 0) > -1d)
                            {
                                aa = "5";
                            }

                            if (((ai = var__main_weapontable[Convert.ToInt32(b == "" ? 0d : double.Parse(b, cul))]) == null ? "" : ai).IndexOf("P6", 0) > -1d)
                            {
                                aa = "6";
                            }

                            // Same unlock arithmetic as the "***" attack step, but the extra count
                            // is simply added to aa. Slot 9 at level 13 adds 2.
                            if (((aj = var__main_weapontable[Convert.ToInt32(b == "" ? 0d : double.Parse(b, cul))]) == null ? "" : aj).IndexOf("***", 0) > -1d)
                            {
                                g = Convert.ToString((b == "" ? 0d : double.Parse(b, cul)) - 4d, cul);
                                z = Convert.ToString(Math.Floor(((var__main_level == "" ? 0d : double.Parse(var__main_level, cul)) - (g == "" ? 0d : double.Parse(g, cul))) / 4d), cul);
                                aa = Convert.ToString((aa == "" ? 0d : double.Parse(aa, cul)) + (z == "" ? 0d : double.Parse(z, cul)), cul);
                            }
                        }

                        // An "XL" tag adds floor(level/4) + 1 parries, even when no P code
                        // matched. At level 9 with aa at 2, aa becomes 2 + 2 + 1 = 5.
                        if (((ak = var__main_weapons[Convert.ToInt32(var__main_wgdex == "" ? 0d : double.Parse(var__main_wgdex, cul)), 3]) == null ? "" : ak).IndexOf("XL", 0) > -1d)
                        {
                            aa = Convert.ToString((aa == "" ? 0d : double.Parse(aa, cul)) + Math.Floor((var__main_level == "" ? 0d : double.Parse(var__main_level, cul)) / 4d) + 1d, cul);
                        }

                        // The percentage is only computed when there are parries; otherwise am
                        // keeps its initial "".
                        if ((aa == "" ? 0d : double.Parse(aa, cul)) > 0d)
                        {
                            bool __caseMatched1 = false;
                            {
                                // Row 1 picks the formula. With dexterity 16 and ab 5, "Shield"
                                // gives 48 + 25 = 73 and "Dodge" gives 32 + 25 = 57. Any other row
                                // 1 with intelligence 12 gives 12 + 16 + 25 = 53, and an empty row
                                // 1 also takes that default.
                                var __case1 = (al = var__main_weapontable[1]) == null ? "" : al;

                                if (__case1 == "Shield")
                                {
                                    am = Convert.ToString((var__main_dexterity == "" ? 0d : double.Parse(var__main_dexterity, cul)) * 3d + (ab == "" ? 0d : double.Parse(ab, cul)) * 5d, cul);
                                    __caseMatched1 = true;
                                }
                                else if (__case1 == "Dodge")
                                {
                                    am = Convert.ToString((var__main_dexterity == "" ? 0d : double.Parse(var__main_dexterity, cul)) * 2d + (ab == "" ? 0d : double.Parse(ab, cul)) * 5d, cul);
                                    __caseMatched1 = true;
                                }

                                if (!__caseMatched1 || __case1 == "")
                                {
                                    am = Convert.ToString((var__main_intelligence == "" ? 0d : double.Parse(var__main_intelligence, cul)) + (var__main_dexterity == "" ? 0d : double.Parse(var__main_dexterity, cul)) + (ab == "" ? 0d : double.Parse(ab, cul)) * 5d, cul);
                                }
                            }
                        }

                        // At levels 13 to 22, this weapon gains one extra parry and one extra
                        // attack per pair of levels; level 17, for example, adds 3 to both. Below
                        // 13 or above 22 nothing is added. e is parsed here as a plain number.
                        if (LCompareEqual(var__main_wname, "Katana (I)"))
                        {
                            {
                                var __case2 = var__main_level;
                                if (__case2 == "13" || __case2 == "14")
                                {
                                    aa = Convert.ToString((aa == "" ? 0d : double.Parse(aa, cul)) + 1d, cul);
                                    e = Convert.ToString((e == "" ? 0d : double.Parse(e, cul)) + 1d, cul);
                                }
                                else if (__case2 == "15" || __case2 == "16")
                                {
                                    aa = Convert.ToString((aa == "" ? 0d : double.Parse(aa, cul)) + 2d, cul);
                                    e = Convert.ToString((e == "" ? 0d : double.Parse(e, cul)) + 2d, cul);
                                }
                                else if (__case2 == "17" || __case2 == "18")
                                {
                                    aa = Convert.ToString((aa == "" ? 0d : double.Parse(aa, cul)) + 3d, cul);
                                    e = Convert.ToString((e == "" ? 0d : double.Parse(e, cul)) + 3d, cul);
                                }
                                else if (__case2 == "19" || __case2 == "20")
                                {
                                    aa = Convert.ToString((aa == "" ? 0d : double.Parse(aa, cul)) + 4d, cul);
                                    e = Convert.ToString((e == "" ? 0d : double.Parse(e, cul)) + 4d, cul);
                                }
                                else if (__case2 == "21" || __case2 == "22")
                                {
                                    aa = Convert.ToString((aa == "" ? 0d : double.Parse(aa, cul)) + 5d, cul);
                                    e = Convert.ToString((e == "" ? 0d : double.Parse(e, cul)) + 5d, cul);
                                }
                            }
                        }

                        // Row 5 is replaced only at exactly levels 2, 9 and 14; at every other
                        // level the file's row 5 stays.
                        if (LCompareEqual(var__main_wname, "Katana (I)"))
                        {
                            {
                                var __case3 = var__main_level;
                                if (__case3 == "2")
                                {
                                    var__main_weapontable[5] = "20/Kill";
                                }
                                else if (__case3 == "9")
                                {
                                    var__main_weapontable[5] = "19-20/Kill";
                                }
                                else if (__case3 == "14")
                                {
                                    var__main_weapontable[5] = "18-20/Kill";
                                }
                            }
                        }

                        // an is the to-hit bonus: column 1 of var__main_attexp at the strength
                        // row, plus var__main_magicplus. A null cell counts as 0, so a cell of 3
                        // with magic 1 gives 4.
                        an = Convert.ToString(((ao = var__main_attexp[Convert.ToInt32(var__main_strength == "" ? 0d : double.Parse(var__main_strength, cul)), 1]) == null ? 0d : double.Parse(ao == "" ? "0" : ao, cul)) + (var__main_magicplus == "" ? 0d : double.Parse(var__main_magicplus, cul)), cul);
                        // When row 16 is "M", the bonus is replaced by column 3 at the dexterity
                        // row, taken as raw text, and var__main_magicplus is not added.
                        if (LCompareEqual((ap = var__main_weapontable[16]) == null ? "" : ap, "M"))
                        {
                            an = (aq = var__main_attexp[Convert.ToInt32(var__main_dexterity == "" ? 0d : double.Parse(var__main_dexterity, cul)), 3]) == null ? "" : aq;
                        }

                        // ar is the damage bonus: row 3 times the level. A row 3 of 0.5 at level
                        // 10 gives 5, and var__main_magicplus 2 on the next line makes 7.
                        ar = Convert.ToString((@as = var__main_weapontable[3]) == null ? 0 : double.Parse(@as == "" ? "0" : @as, cul) * (var__main_level == "" ? 0d : double.Parse(var__main_level, cul)), cul);
                        ar = Convert.ToString((ar == "" ? 0d : double.Parse(ar, cul)) + (var__main_magicplus == "" ? 0d : double.Parse(var__main_magicplus, cul)), cul);

                        // An "M" weapon adds the strength column-2 bonus only when strength is
                        // above 15; any other weapon always adds it.
                        if (LCompareEqual((at = var__main_weapontable[16]) == null ? "" : at, "M"))
                        {
                            if ((var__main_strength == "" ? 0d : double.Parse(var__main_strength, cul)) > 15d)
                            {
                                ar = Convert.ToString((ar == "" ? 0d : double.Parse(ar, cul)) + ((au = var__main_attexp[Convert.ToInt32(var__main_strength == "" ? 0d : double.Parse(var__main_strength, cul)), 2]) == null ? 0d : double.Parse(au == "" ? "0" : au, cul)), cul);
                            }
                        }
                        else
                        {
                            ar = Convert.ToString((ar == "" ? 0d : double.Parse(ar, cul)) + ((av = var__main_attexp[Convert.ToInt32(var__main_strength == "" ? 0d : double.Parse(var__main_strength, cul)), 2]) == null ? 0d : double.Parse(av == "" ? "0" : av, cul)), cul);
                        }

                        // An "XL" tag also adds the full level to damage.
                        if (((aw = var__main_weapons[Convert.ToInt32(var__main_wgdex == "" ? 0d : double.Parse(var__main_wgdex, cul)), 3]) == null ? "" : aw).IndexOf("XL", 0) > -1d)
                        {
                            ar = Convert.ToString((ar == "" ? 0d : double.Parse(ar, cul)) + (var__main_level == "" ? 0d : double.Parse(var__main_level, cul)), cul);
                        }

                        // var__main_magicplus has now been used and is cleared, so a later call
                        // starts from 0 unless a caller sets it again. The NP step below also
                        // reads this cleared value.
                        var__main_magicplus = "0";
                        ax = "1";

                        {
                            // Tags "+1" through "+9" are tested one by one as substrings of column
                            // 3, and each one that matches adds its number to both to-hit and
                            // damage.
                            double f = 9d;
                            double h = ax == "" ? 0d : double.Parse(ax, cul);
                            for (; h <= f; h = h + 1d, ax = Convert.ToString(h, cul))
                            {
                                if (((ay = var__main_weapons[Convert.ToInt32(var__main_wgdex == "" ? 0d : double.Parse(var__main_wgdex, cul)), 3]) == null ? "" : ay).IndexOf("+" + ax, 0) > -1d)
                                {
                                    an = Convert.ToString((an == "" ? 0d : double.Parse(an, cul)) + (ax == "" ? 0d : double.Parse(ax, cul)), cul);
                                    ar = Convert.ToString((ar == "" ? 0d : double.Parse(ar, cul)) + (ax == "" ? 0d : double.Parse(ax, cul)), cul);
                                }
                            }
                        }

                        // Cleared on every call, so only an "NP" tag in this weapon's column 3
                        // sets it.
                        var__main_nonprof = "0";
                        // A non-proficient weapon discards the earlier to-hit: it becomes the
                        // strength column-1 value minus 5, without magic, the "M" dexterity choice
                        // or plus tags. Attacks drop to 1, and damage restarts from
                        // var__main_magicplus, which is "0" at this point.
                        if (((az = var__main_weapons[Convert.ToInt32(var__main_wgdex == "" ? 0d : double.Parse(var__main_wgdex, cul)), 3]) == null ? "" : az).IndexOf("NP", 0) > -1d)
                        {
                            an = Convert.ToString(((ba = var__main_attexp[Convert.ToInt32(var__main_strength == "" ? 0d : double.Parse(var__main_strength, cul)), 1]) == null ? 0d : double.Parse(ba == "" ? "0" : ba, cul)) - 5d, cul);
                            e = "1";
                            var__main_nonprof = "1";
                            ar = var__main_magicplus;
                            if (LCompareEqual((bb = var__main_weapontable[16]) == null ? "" : bb, "M"))
                            {
                                if ((var__main_strength == "" ? 0d : double.Parse(var__main_strength, cul)) > 15d)
                                {
                                    ar = Convert.ToString((ar == "" ? 0d : double.Parse(ar, cul)) + ((bc = var__main_attexp[Convert.ToInt32(var__main_strength == "" ? 0d : double.Parse(var__main_strength, cul)), 2]) == null ? 0d : double.Parse(bc == "" ? "0" : bc, cul)), cul);
                                }

                                // A non-proficient "M" weapon gets no parries at all.
                                aa = "0";
                                am = "0";
                            }
                            else
                            {
                                ar = Convert.ToString((ar == "" ? 0d : double.Parse(ar, cul)) + ((bd = var__main_attexp[Convert.ToInt32(var__main_strength == "" ? 0d : double.Parse(var__main_strength, cul)), 2]) == null ? 0d : double.Parse(bd == "" ? "0" : bd, cul)), cul);

                                // Any other non-proficient weapon gets one parry. Adding 0 turns
                                // an empty am into "0", so a weapon with no earlier parries shows
                                // "1 at 0%".
                                aa = "1";
                                am = Convert.ToString((am == "" ? 0d : double.Parse(am, cul)) + 0d, cul);
                            }
                        }

                        // Summary layout: with e 2, an 3, row 4 D, ar 5 and row 5 K, it reads "Att
                        // 2@+3 D+5 K".
                        be = "Att " + e + "@+" + an + " " + ((bf = var__main_weapontable[4]) == null ? "" : bf) + "+" + ar + " " + ((bg = var__main_weapontable[5]) == null ? "" : bg);

                        // Column 3 is written only when there are parries; with none, it keeps
                        // whatever it held before.
                        if ((aa == "" ? 0d : double.Parse(aa, cul)) > 0d)
                        {
                            be += " parries " + aa + "@" + am + "%";
                            var__main_weapongrid[Convert.ToInt32(var__main_wgdex == "" ? 0d : double.Parse(var__main_wgdex, cul)), 3] = aa + " at " + am + "%";
                        }

                        // Columns 2, 4 and 5 repeat the attack, damage and row-5 parts of the
                        // summary in grid form.
                        var__main_weapongrid[Convert.ToInt32(var__main_wgdex == "" ? 0d : double.Parse(var__main_wgdex, cul)), 2] = e + " at +" + an;
                        var__main_weapongrid[Convert.ToInt32(var__main_wgdex == "" ? 0d : double.Parse(var__main_wgdex, cul)), 4] = ((bh = var__main_weapontable[4]) == null ? "" : bh) + "+" + ar;
                        var__main_weapongrid[Convert.ToInt32(var__main_wgdex == "" ? 0d : double.Parse(var__main_wgdex, cul)), 5] = (bi = var__main_weapontable[5]) == null ? "" : bi;

                        // bj collects the ability text, and each entry starts with a space so it
                        // can be appended straight to be.
                        bj = "";

                        b = "1";
                        for (; (b == "" ? 0d : double.Parse(b, cul)) <= (d == "" ? 0d : double.Parse(d, cul)); b = Convert.ToString((b == "" ? 0d : double.Parse(b, cul)) + 1d, cul))
                        {
                            // bk is the level at which this row unlocks, the row index minus 4.
                            // The scaled abilities below grow by one step per level above it.
                            bk = Convert.ToString((b == "" ? 0d : double.Parse(b, cul)) - 4d, cul);

                            // The disarm chance is dexterity times 3 for "Katana (I)" and times 2
                            // otherwise, plus 5 per level above the unlock level. Dexterity 15 at
                            // level 10 on row 6 (bk 2) gives 30 + 40 = 70% with the times-2
                            // formula.
                            if (((bl = var__main_weapontable[Convert.ToInt32(b == "" ? 0d : double.Parse(b, cul))]) == null ? "" : bl).IndexOf("Dis", 0) > -1d)
                            {
                                if (LCompareEqual(var__main_wname, "Katana (I)"))
                                {
                                    bj += " Disarm " + Convert.ToString((var__main_dexterity == "" ? 0d : double.Parse(var__main_dexterity, cul)) * 3d + 5d * ((var__main_level == "" ? 0d : double.Parse(var__main_level, cul)) - (bk == "" ? 0d : double.Parse(bk, cul))), cul) + "%";
                                }
                                else
                                {
                                    bj += " Disarm " + Convert.ToString((var__main_dexterity == "" ? 0d : double.Parse(var__main_dexterity, cul)) * 2d + 5d * ((var__main_level == "" ? 0d : double.Parse(var__main_level, cul)) - (bk == "" ? 0d : double.Parse(bk, cul))), cul) + "%";
                                }
                            }

                            if (((bm = var__main_weapontable[Convert.ToInt32(b == "" ? 0d : double.Parse(b, cul))]) == null ? "" : bm).IndexOf("SMB", 0) > -1d)
                            {
                                bj += " SMB 1/rd";
                            }

                            // Whirlwind goes from 1 to 2 per round once the level is above 19.
                            if (((bn = var__main_weapontable[Convert.ToInt32(b == "" ? 0d : double.Parse(b, cul))]) == null ? "" : bn).IndexOf("WW", 0) > -1d)
                            {
                                if ((var__main_level == "" ? 0d : double.Parse(var__main_level, cul)) > 19d)
                                {
                                    bj += " Whirlwind 2/rd";
                                }
                                else
                                {
                                    bj += " Whirlwind 1/rd";
                                }
                            }

                            // The stun threshold starts at 20 and drops by one per level above the
                            // unlock level, never below 15. Row 9 at level 10 gives bk 5 and 20 -
                            // 5 = 15.
                            if (((bo = var__main_weapontable[Convert.ToInt32(b == "" ? 0d : double.Parse(b, cul))]) == null ? "" : bo).IndexOf("St19", 0) > -1d)
                            {
                                bp = Convert.ToString((var__main_level == "" ? 0d : double.Parse(var__main_level, cul)) - (bk == "" ? 0d : double.Parse(bk, cul)), cul);
                                bq = Convert.ToString(20d - (bp == "" ? 0d : double.Parse(bp, cul)), cul);
                                if ((bq == "" ? 0d : double.Parse(bq, cul)) < 15d)
                                {
                                    bq = "15";
                                }

                                bj = bj + " Stun " + bq + "+";
                            }

                            // The same as "St19" but starting one lower, at 19.
                            if (((br = var__main_weapontable[Convert.ToInt32(b == "" ? 0d : double.Parse(b, cul))]) == null ? "" : br).IndexOf("St18", 0) > -1d)
                            {
                                bp = Convert.ToString((var__main_level == "" ? 0d : double.Parse(var__main_level, cul)) - (bk == "" ? 0d : double.Parse(bk, cul)), cul);
                                bq = Convert.ToString(19d - (bp == "" ? 0d : double.Parse(bp, cul)), cul);
                                if ((bq == "" ? 0d : double.Parse(bq, cul)) < 15d)
                                {
                                    bq = "15";
                                }

                                bj = bj + " Stun " + bq + "+";
                            }

                            if (((bs = var__main_weapontable[Convert.ToInt32(b == "" ? 0d : double.Parse(b, cul))]) == null ? "" : bs).IndexOf("Ini +1", 0) > -1d)
                            {
                                bj += " +1 Init";
                            }

                            // Bash uses the same threshold arithmetic as "St19".
                            if (((bt = var__main_weapontable[Convert.ToInt32(b == "" ? 0d : double.Parse(b, cul))]) == null ? "" : bt).IndexOf("Bash", 0) > -1d)
                            {
                                bp = Convert.ToString((var__main_level == "" ? 0d : double.Parse(var__main_level, cul)) - (bk == "" ? 0d : double.Parse(bk, cul)), cul);
                                bq = Convert.ToString(20d - (bp == "" ? 0d : double.Parse(bp, cul)), cul);
                                if ((bq == "" ? 0d : double.Parse(bq, cul)) < 15d)
                                {
                                    bq = "15";
                                }

                                bj = bj + " Bash " + bq + "+";
                            }

                            // Unlike the others, this threshold counts from a fixed level 8, not
                            // from bk. Level 10 gives 18 - 2 = 16, and level 11 or higher reaches
                            // the floor of 15.
                            if (((bu = var__main_weapontable[Convert.ToInt32(b == "" ? 0d : double.Parse(b, cul))]) == null ? "" : bu).IndexOf("Kill 18", 0) > -1d)
                            {
                                bv = Convert.ToString((var__main_level == "" ? 0d : double.Parse(var__main_level, cul)) - 8d, cul);
                                bw = Convert.ToString(18d - (bv == "" ? 0d : double.Parse(bv, cul)), cul);
                                if ((bw == "" ? 0d : double.Parse(bw, cul)) < 15d)
                                {
                                    bw = "15";
                                }

                                bj = bj + " Kill " + bw + "+";
                            }

                            // Uses the same formula as Disarm, including the higher dexterity
                            // multiplier for "Katana (I)".
                            if (((bx = var__main_weapontable[Convert.ToInt32(b == "" ? 0d : double.Parse(b, cul))]) == null ? "" : bx).IndexOf("LD", 0) > -1d)
                            {
                                if (LCompareEqual(var__main_wname, "Katana (I)"))
                                {
                                    bj += " LD " + Convert.ToString((var__main_dexterity == "" ? 0d : double.Parse(var__main_dexterity, cul)) * 3d + 5d * ((var__main_level == "" ? 0d : double.Parse(var__main_level, cul)) - (bk == "" ? 0d : double.Parse(bk, cul))), cul) + "%";
                                }
                                else
                                {
                                    bj += " LD " + Convert.ToString((var__main_dexterity == "" ? 0d : double.Parse(var__main_dexterity, cul)) * 2d + 5d * ((var__main_level == "" ? 0d : double.Parse(var__main_level, cul)) - (bk == "" ? 0d : double.Parse(bk, cul))), cul) + "%";
                                }
                            }

                            // The remaining codes add fixed labels. The checks are independent, so
                            // one row can add several abilities, in the order of these checks.
                            if (((by = var__main_weapontable[Convert.ToInt32(b == "" ? 0d : double.Parse(b, cul))]) == null ? "" : by).IndexOf("Double", 0) > -1d)
                            {
                                bj += " Double Strike 1/rd";
                            }

                            if (((bz = var__main_weapontable[Convert.ToInt32(b == "" ? 0d : double.Parse(b, cul))]) == null ? "" : bz).IndexOf("DAC", 0) > -1d)
                            {
                                bj += " Catch";
                            }

                            if (((ca = var__main_weapontable[Convert.ToInt32(b == "" ? 0d : double.Parse(b, cul))]) == null ? "" : ca).IndexOf("De17", 0) > -1d)
                            {
                                bj += " Decap 17+";
                            }

                            if (((cb = var__main_weapontable[Convert.ToInt32(b == "" ? 0d : double.Parse(b, cul))]) == null ? "" : cb).IndexOf("De18", 0) > -1d)
                            {
                                bj += " Decap 18+";
                            }

                            if (((cc = var__main_weapontable[Convert.ToInt32(b == "" ? 0d : double.Parse(b, cul))]) == null ? "" : cc).IndexOf("Dex+1", 0) > -1d)
                            {
                                bj += " +1 Dex";
                            }

                            if (((cd = var__main_weapontable[Convert.ToInt32(b == "" ? 0d : double.Parse(b, cul))]) == null ? "" : cd).IndexOf("First Strike", 0) > -1d)
                            {
                                bj += " First Strike";
                            }

                            if (((ce = var__main_weapontable[Convert.ToInt32(b == "" ? 0d : double.Parse(b, cul))]) == null ? "" : ce).IndexOf("Aim", 0) > -1d)
                            {
                                bj += " Aimed 40%";
                            }

                            if (((cf = var__main_weapontable[Convert.ToInt32(b == "" ? 0d : double.Parse(b, cul))]) == null ? "" : cf).IndexOf("Crit18", 0) > -1d)
                            {
                                bj += " Crit 18+";
                            }

                            if (((cg = var__main_weapontable[Convert.ToInt32(b == "" ? 0d : double.Parse(b, cul))]) == null ? "" : cg).IndexOf("Throw", 0) > -1d)
                            {
                                bj += " Throw/Knock";
                            }

                            if (((ch = var__main_weapontable[Convert.ToInt32(b == "" ? 0d : double.Parse(b, cul))]) == null ? "" : ch).IndexOf("Combination", 0) > -1d)
                            {
                                bj += " Combination";
                            }

                            if (((ci = var__main_weapontable[Convert.ToInt32(b == "" ? 0d : double.Parse(b, cul))]) == null ? "" : ci).IndexOf("Kill Blow20", 0) > -1d)
                            {
                                bj += " Kill 20+";
                            }
                        }

                        // This adds " WW Attack" above level 12, based only on the name check,
                        // with no code needed in the table.
                        if (LCompareEqual(var__main_wname, "Katana"))
                        {
                            if ((var__main_level == "" ? 0d : double.Parse(var__main_level, cul)) > 12d)
                            {
                                bj += " WW Attack";
                            }
                        }

                        // This kill threshold uses bk as left by the last loop pass, which is d -
                        // 4. For levels 2 to 11 that equals the level, so the result is 21. Level
                        // 12 gives 21 - 1 = 20, and level 20 gives 12, which is raised to 15.
                        if (LCompareEqual(var__main_wname, "Katana (I)"))
                        {
                            if ((var__main_level == "" ? 0d : double.Parse(var__main_level, cul)) > 1d)
                            {
                                bp = Convert.ToString((var__main_level == "" ? 0d : double.Parse(var__main_level, cul)) - (bk == "" ? 0d : double.Parse(bk, cul)), cul);
                                bq = Convert.ToString(21d - (bp == "" ? 0d : double.Parse(bp, cul)), cul);
                                if ((bq == "" ? 0d : double.Parse(bq, cul)) < 15d)
                                {
                                    bq = "15";
                                }

                                bj = bj + " Kill " + bq + "+";
                            }
                        }

                        // Non-proficiency replaces all collected abilities with a single label.
                        // Column 6 is then overwritten with bj, so it ends as " NonProficient"
                        // with a leading space.
                        if (LCompareEqual(var__main_nonprof, "1"))
                        {
                            var__main_weapongrid[Convert.ToInt32(var__main_wgdex == "" ? 0d : double.Parse(var__main_wgdex, cul)), 6] = "NonProficient";
                            bj = " NonProficient";
                        }

                        // Column 6 holds the ability list with its leading space, or "" when no
                        // ability matched.
                        var__main_weapongrid[Convert.ToInt32(var__main_wgdex == "" ? 0d : double.Parse(var__main_wgdex, cul)), 6] = bj;
                        be += bj;
                    }
                    else
                    {
                        // Without a file, only column 1 has been written; columns 2 to 6 of the
                        // row keep their earlier values.
                        be = "No data";
                    }
                }

                // Set only when no exception occurred, so after an error var__main_wresult keeps
                // its previous text.
                var__main_wresult = be;

                __str = "";
            }
            catch (Exception __ex)
            {
                // Any parse or I/O error in the steps above ends up here. The grid row may be
                // partly updated by then.
                ShowError(__ex, "_main_weaponcalcgrid");
                __str = "";
            }

            // Always returns "", on both the success and the error path.
            return __str;
        }
    }
}
