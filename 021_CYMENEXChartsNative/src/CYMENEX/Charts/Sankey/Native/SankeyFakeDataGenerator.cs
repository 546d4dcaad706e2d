/*
 * Returns a fixed three-level sample graph. A, B and C feed D and E, which feed F, G and H. The
 * flows balance: D receives 4+1=5 and sends 1+1+3=5, while E receives 1+1=2 and sends 2 to H.
 */
using CYMENEX.Charts.Native;
using CYMENEX.Charts.Sankey.Native.Core;
using CYMENEX.Charts.Sankey.Native.Enums;
using System.Collections.Generic;

namespace CYMENEX.Charts.Sankey.Native {
    public static class SankeyFakeDataGenerator {
        public static List<ISankeyLink> GenerateFakeData() {
            return new List<ISankeyLink>() {
                new NativeLink("A","D",4,"A→D"),
                new NativeLink("B","D",1,"B→D"),
                new NativeLink("B","E",1,"B→E"),
                new NativeLink("C","E",1,"C→E"),
                new NativeLink("D","F",1,"D→F"),
                new NativeLink("D","G",1,"D→G"),
                new NativeLink("D","H",3,"D→H"),
                new NativeLink("E","H",2,"E→H")
            };
        }
    }
}
