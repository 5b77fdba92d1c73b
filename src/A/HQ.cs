/*
 * Large contract of parameterless calls, string getters and setters, and calls with mixed
 * arguments. Every method is either void or returns a single int or string, so the contract
 * carries no state of its own. An implementer must provide every member.
 */
using UnityEngine;

namespace A {
    public interface HQ
    {
        void C();

        void D();

        void E();

        void F();

        void G(int value, string text);

        void I();

        void J();

        void H(int value, string text);

        void K();

        void L();

        void M();

        void N();

        void O();

        void P(int value);

        void Q(int value);

        int R();

        void S(string text);

        void T(string text);

        string U();

        string V();

        /// <summary>
        /// There are two overloads of W, one taking a string here and one taking an int below, and
        /// both return a string, so the argument's type picks which one runs.
        /// </summary>
        string W(string key);

        string W(int index);

        string Z(int index);

        string AB();

        void BB();

        void CB(string text);

        void DB();

        string EB();

        string FB(string first, string second);

        void GB(string text);

        void HB();

        void IB();

        void JB();

        void KB();

        void LB();

        void MB(int first, int second, bool firstFlag, bool secondFlag);

        /// <summary>
        /// NB is the only member that takes a ZP, which it receives next to two strings, an int and
        /// a bool.
        /// </summary>
        void NB(string first, string second, ZP amount, int count, bool flag);

        void OB(int value, bool flag);

        void PB(int value, bool flag);

        void QB(string text);

        void RB(string first, string second, string third, string fourth);

        void SB();

        void TB(int value);

        void UB(string text);

        void VB(bool enabled);

        void WB(bool enabled);
    }
}
