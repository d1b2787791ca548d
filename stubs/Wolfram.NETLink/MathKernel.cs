// Stand-in for Mathematica's .NET/Link MathKernel (a host program and renderer that is not
// rebuilt here). It renders nothing: Graphics stays empty, and Compute prints the command it was
// given to standard output. Only the members that Graph_Parsing calls are here.
using System;
using System.Drawing;

namespace Wolfram.NETLink
{
    public class MathKernel
    {
        public Image[] Graphics = new Image[0];
        public int GraphicsHeight;
        public int GraphicsWidth;

        public void Compute(string input)
        {
            Console.WriteLine(input);
        }
    }
}
