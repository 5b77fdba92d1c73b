/*
 * Contract with a bool query, calls taking a name, and calls taking a name and value, one with a
 * string dictionary.
 */
using System.Collections.Generic;

namespace A {
    public interface IQ
    {
        bool C();

        void D(string name);

        void E();

        void F(string name, string value);

        void G(string name, string value, Dictionary<string, string> parameters);
    }
}
