// Stand-in for the plug-in's hidden string table, which is not part of this source.
// Each accessor returns its own name; no text is decoded or given here.
namespace anb
{
    internal static class apq
    {
        internal static string Cd() => nameof(Cd);
        internal static string DE() => nameof(DE);
        internal static string DO() => nameof(DO);
        internal static string Fr() => nameof(Fr);
        internal static string G() => nameof(G);
        internal static string Gq() => nameof(Gq);
        internal static string IY() => nameof(IY);
        internal static string Iz() => nameof(Iz);
        internal static string MX() => nameof(MX);
        internal static string OS() => nameof(OS);
        internal static string aF() => nameof(aF);
        internal static string aGM() => nameof(aGM);
        internal static string aGN() => nameof(aGN);
        internal static string aGO() => nameof(aGO);
        internal static string aGP() => nameof(aGP);
        internal static string aGQ() => nameof(aGQ);
        internal static string aGR() => nameof(aGR);
        internal static string aGS() => nameof(aGS);
        internal static string aGT() => nameof(aGT);
        internal static string aGU() => nameof(aGU);
        internal static string aGV() => nameof(aGV);
        internal static string aGW() => nameof(aGW);
        internal static string aGX() => nameof(aGX);
        internal static string aGY() => nameof(aGY);
        internal static string aGZ() => nameof(aGZ);
        internal static string aGm() => nameof(aGm);
        internal static string aGn() => nameof(aGn);
        internal static string aGo() => nameof(aGo);
        internal static string aGp() => nameof(aGp);
        internal static string aGq() => nameof(aGq);
        internal static string aGr() => nameof(aGr);
        internal static string aGs() => nameof(aGs);
        internal static string aGt() => nameof(aGt);
        internal static string aGu() => nameof(aGu);
        internal static string aGv() => nameof(aGv);
        internal static string aGw() => nameof(aGw);
        internal static string aGx() => nameof(aGx);
        internal static string aGy() => nameof(aGy);
        internal static string ad() => nameof(ad);
        internal static string dF() => nameof(dF);
        internal static string ei() => nameof(ei);
        internal static string ip() => nameof(ip);
        internal static string mi() => nameof(mi);
        internal static string mt() => nameof(mt);
        internal static string sq() => nameof(sq);
    }
}
