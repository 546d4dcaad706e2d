/*
 * Decides whether a string is acceptable as an identifier, using two fixed sets of disallowed
 * 16-bit character codes that are built once, the first time the class is used. One set applies at
 * every position; the other applies only at index 0. IsValidIdentifier walks the string and asks
 * IsValidIdentifierChar about each char, passing its index and the whole string. IsIdent adds a
 * second gate: a string that passes the tables is still rejected when CellReferenceParser.TryParse
 * returns a valid result or CompareStringWithRCRef returns true. The two IsWideIdent variants
 * ignore the tables and use Char letter and digit tests plus a few literal characters. Nothing
 * writes to the sets after they are built, so every method only reads this shared state.
 */
using CYMENEX.SyvoRia.Model.Parts;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CYMENEX.SyvoRia.Model {
    /// <summary>
    /// All members are static, so the two sets are the only shared state. They have no access
    /// modifier, so they are private and can change only inside this class, which never changes
    /// them after building them.
    /// </summary>
    public static class ParserIdentifiers {
        /// <summary>
        /// Holds the codes rejected at every index, including index 0. Static field initializers
        /// run in textual order before any member of the class is used, so this set is complete
        /// before any lookup.
        /// </summary>
        static readonly HashSet<int> identifierDisallowedChars = PrepareIdentifierDisallowedChars();
        /// <summary>
        /// Holds the extra codes rejected only as the first character. Index 0 is checked against
        /// this set and then against the general set, so a leading character must be absent from
        /// both. A leading backslash skips this set.
        /// </summary>
        static readonly HashSet<int> identifierDisallowedFirstCharacters = PrepareIdentifierDisallowedFirstCharacters();
        /// <summary>
        /// Builds the general set from single Add calls and inclusive for-loops. Membership is then
        /// one hash lookup per character, not a walk through the list of ranges. Adding a value
        /// that is already present has no effect, so overlapping entries would change nothing.
        /// </summary>
        static HashSet<int> PrepareIdentifierDisallowedChars() {
            HashSet<int> result = new HashSet<int>();
            // Both loop bounds are inclusive, so 0 through 45 adds 46 codes. Every range loop
            // below follows the same rule.
            for(int i = 0; i <= 45; i++)
                result.Add(i);
            // Code 46 is skipped here while 45 and 47 are both added, so 46 is not rejected in
            // general. It appears only in the first-character set and is therefore accepted after
            // index 0.
            result.Add(47);
            // Adds the five codes 58 through 62. Code 63 is skipped here and placed in the
            // first-character set instead.
            for(int i = 58; i <= 62; i++)
                result.Add(i);
            // After 64 the next value is 91, so codes 65 through 90 are in neither set and are
            // accepted at every position, index 0 included.
            result.Add(64);
            result.Add(91);
            // A two-value range written as a loop has the same effect as two Add calls: 93 and 94
            // both go in.
            for(int i = 93; i <= 94; i++)
                result.Add(i);
            result.Add(96);
            // Adds 38 codes, 123 through 160.
            for(int i = 123; i <= 160; i++)
                result.Add(i);
            for(int i = 162; i <= 163; i++)
                result.Add(i);
            for(int i = 165; i <= 166; i++)
                result.Add(i);
            result.Add(169);
            for(int i = 171; i <= 172; i++)
                result.Add(i);
            result.Add(174);
            result.Add(187);
            for(int i = 888; i <= 889; i++)
                result.Add(i);
            for(int i = 894; i <= 899; i++)
                result.Add(i);
            result.Add(903);
            result.Add(907);
            result.Add(909);
            result.Add(930);
            // Adds 13 codes, 1316 through 1328. The general set never names a value the char type
            // cannot hold: its largest value is 65534, added at the end of this method.
            for(int i = 1316; i <= 1328; i++)
                result.Add(i);
            for(int i = 1367; i <= 1368; i++)
                result.Add(i);
            for(int i = 1370; i <= 1376; i++)
                result.Add(i);
            for(int i = 1416; i <= 1424; i++)
                result.Add(i);
            result.Add(1470);
            result.Add(1472);
            result.Add(1475);
            result.Add(1478);
            for(int i = 1480; i <= 1487; i++)
                result.Add(i);
            for(int i = 1515; i <= 1519; i++)
                result.Add(i);
            for(int i = 1523; i <= 1535; i++)
                result.Add(i);
            for(int i = 1540; i <= 1541; i++)
                result.Add(i);
            for(int i = 1545; i <= 1546; i++)
                result.Add(i);
            for(int i = 1548; i <= 1549; i++)
                result.Add(i);
            for(int i = 1563; i <= 1566; i++)
                result.Add(i);
            result.Add(1568);
            result.Add(1631);
            for(int i = 1642; i <= 1645; i++)
                result.Add(i);
            result.Add(1748);
            for(int i = 1792; i <= 1806; i++)
                result.Add(i);
            for(int i = 1867; i <= 1868; i++)
                result.Add(i);
            for(int i = 1970; i <= 1983; i++)
                result.Add(i);
            for(int i = 2039; i <= 2041; i++)
                result.Add(i);
            // Adds 262 codes, 2043 through 2304. This is the longest run before the much larger
            // blocks further down.
            for(int i = 2043; i <= 2304; i++)
                result.Add(i);
            for(int i = 2362; i <= 2363; i++)
                result.Add(i);
            for(int i = 2382; i <= 2383; i++)
                result.Add(i);
            for(int i = 2389; i <= 2391; i++)
                result.Add(i);
            for(int i = 2404; i <= 2405; i++)
                result.Add(i);
            result.Add(2416);
            for(int i = 2419; i <= 2426; i++)
                result.Add(i);
            result.Add(2432);
            result.Add(2436);
            for(int i = 2445; i <= 2446; i++)
                result.Add(i);
            for(int i = 2449; i <= 2450; i++)
                result.Add(i);
            result.Add(2473);
            result.Add(2481);
            for(int i = 2483; i <= 2485; i++)
                result.Add(i);
            for(int i = 2490; i <= 2491; i++)
                result.Add(i);
            for(int i = 2501; i <= 2502; i++)
                result.Add(i);
            for(int i = 2505; i <= 2506; i++)
                result.Add(i);
            for(int i = 2511; i <= 2518; i++)
                result.Add(i);
            for(int i = 2520; i <= 2523; i++)
                result.Add(i);
            result.Add(2526);
            for(int i = 2532; i <= 2533; i++)
                result.Add(i);
            for(int i = 2555; i <= 2560; i++)
                result.Add(i);
            result.Add(2564);
            for(int i = 2571; i <= 2574; i++)
                result.Add(i);
            for(int i = 2577; i <= 2578; i++)
                result.Add(i);
            result.Add(2601);
            result.Add(2609);
            result.Add(2612);
            result.Add(2615);
            for(int i = 2618; i <= 2619; i++)
                result.Add(i);
            result.Add(2621);
            for(int i = 2627; i <= 2630; i++)
                result.Add(i);
            for(int i = 2633; i <= 2634; i++)
                result.Add(i);
            for(int i = 2638; i <= 2640; i++)
                result.Add(i);
            for(int i = 2642; i <= 2648; i++)
                result.Add(i);
            result.Add(2653);
            for(int i = 2655; i <= 2661; i++)
                result.Add(i);
            for(int i = 2678; i <= 2688; i++)
                result.Add(i);
            result.Add(2692);
            result.Add(2702);
            result.Add(2706);
            result.Add(2729);
            result.Add(2737);
            result.Add(2740);
            for(int i = 2746; i <= 2747; i++)
                result.Add(i);
            result.Add(2758);
            result.Add(2762);
            for(int i = 2766; i <= 2767; i++)
                result.Add(i);
            for(int i = 2769; i <= 2783; i++)
                result.Add(i);
            for(int i = 2788; i <= 2789; i++)
                result.Add(i);
            result.Add(2800);
            for(int i = 2802; i <= 2816; i++)
                result.Add(i);
            result.Add(2820);
            for(int i = 2829; i <= 2830; i++)
                result.Add(i);
            for(int i = 2833; i <= 2834; i++)
                result.Add(i);
            result.Add(2857);
            result.Add(2865);
            result.Add(2868);
            for(int i = 2874; i <= 2875; i++)
                result.Add(i);
            for(int i = 2885; i <= 2886; i++)
                result.Add(i);
            for(int i = 2889; i <= 2890; i++)
                result.Add(i);
            for(int i = 2894; i <= 2901; i++)
                result.Add(i);
            for(int i = 2904; i <= 2907; i++)
                result.Add(i);
            result.Add(2910);
            for(int i = 2916; i <= 2917; i++)
                result.Add(i);
            // Adds 16 codes, 2930 through 2945. Between two runs like this one, the values left
            // out are either accepted everywhere or, if they appear in the first-character set,
            // accepted only after index 0.
            for(int i = 2930; i <= 2945; i++)
                result.Add(i);
            result.Add(2948);
            for(int i = 2955; i <= 2957; i++)
                result.Add(i);
            result.Add(2961);
            for(int i = 2966; i <= 2968; i++)
                result.Add(i);
            result.Add(2971);
            result.Add(2973);
            for(int i = 2976; i <= 2978; i++)
                result.Add(i);
            for(int i = 2981; i <= 2983; i++)
                result.Add(i);
            for(int i = 2987; i <= 2989; i++)
                result.Add(i);
            for(int i = 3002; i <= 3005; i++)
                result.Add(i);
            for(int i = 3011; i <= 3013; i++)
                result.Add(i);
            result.Add(3017);
            for(int i = 3022; i <= 3023; i++)
                result.Add(i);
            for(int i = 3025; i <= 3030; i++)
                result.Add(i);
            for(int i = 3032; i <= 3045; i++)
                result.Add(i);
            for(int i = 3067; i <= 3072; i++)
                result.Add(i);
            result.Add(3076);
            result.Add(3085);
            result.Add(3089);
            result.Add(3113);
            result.Add(3124);
            for(int i = 3130; i <= 3132; i++)
                result.Add(i);
            result.Add(3141);
            result.Add(3145);
            for(int i = 3150; i <= 3156; i++)
                result.Add(i);
            result.Add(3159);
            for(int i = 3162; i <= 3167; i++)
                result.Add(i);
            for(int i = 3172; i <= 3173; i++)
                result.Add(i);
            for(int i = 3184; i <= 3191; i++)
                result.Add(i);
            for(int i = 3200; i <= 3201; i++)
                result.Add(i);
            result.Add(3204);
            result.Add(3213);
            result.Add(3217);
            result.Add(3241);
            result.Add(3252);
            for(int i = 3258; i <= 3259; i++)
                result.Add(i);
            result.Add(3269);
            result.Add(3273);
            for(int i = 3278; i <= 3284; i++)
                result.Add(i);
            for(int i = 3287; i <= 3293; i++)
                result.Add(i);
            result.Add(3295);
            for(int i = 3300; i <= 3301; i++)
                result.Add(i);
            result.Add(3312);
            for(int i = 3315; i <= 3329; i++)
                result.Add(i);
            result.Add(3332);
            result.Add(3341);
            result.Add(3345);
            result.Add(3369);
            for(int i = 3386; i <= 3388; i++)
                result.Add(i);
            result.Add(3397);
            result.Add(3401);
            for(int i = 3406; i <= 3414; i++)
                result.Add(i);
            for(int i = 3416; i <= 3423; i++)
                result.Add(i);
            for(int i = 3428; i <= 3429; i++)
                result.Add(i);
            for(int i = 3446; i <= 3448; i++)
                result.Add(i);
            for(int i = 3456; i <= 3457; i++)
                result.Add(i);
            result.Add(3460);
            for(int i = 3479; i <= 3481; i++)
                result.Add(i);
            result.Add(3506);
            result.Add(3516);
            for(int i = 3518; i <= 3519; i++)
                result.Add(i);
            for(int i = 3527; i <= 3529; i++)
                result.Add(i);
            for(int i = 3531; i <= 3534; i++)
                result.Add(i);
            result.Add(3541);
            result.Add(3543);
            for(int i = 3552; i <= 3569; i++)
                result.Add(i);
            for(int i = 3572; i <= 3584; i++)
                result.Add(i);
            for(int i = 3643; i <= 3646; i++)
                result.Add(i);
            result.Add(3663);
            // Adds 39 codes, 3674 through 3712. The single value 3663 is added just above; the
            // codes between, 3664 through 3673, are in the first-character set instead, so they
            // are accepted only after index 0.
            for(int i = 3674; i <= 3712; i++)
                result.Add(i);
            result.Add(3715);
            for(int i = 3717; i <= 3718; i++)
                result.Add(i);
            result.Add(3721);
            for(int i = 3723; i <= 3724; i++)
                result.Add(i);
            for(int i = 3726; i <= 3731; i++)
                result.Add(i);
            result.Add(3736);
            result.Add(3744);
            result.Add(3748);
            result.Add(3750);
            for(int i = 3752; i <= 3753; i++)
                result.Add(i);
            result.Add(3756);
            result.Add(3770);
            for(int i = 3774; i <= 3775; i++)
                result.Add(i);
            result.Add(3781);
            result.Add(3783);
            for(int i = 3790; i <= 3791; i++)
                result.Add(i);
            for(int i = 3802; i <= 3803; i++)
                result.Add(i);
            for(int i = 3806; i <= 3839; i++)
                result.Add(i);
            for(int i = 3844; i <= 3858; i++)
                result.Add(i);
            for(int i = 3898; i <= 3901; i++)
                result.Add(i);
            result.Add(3912);
            for(int i = 3949; i <= 3952; i++)
                result.Add(i);
            result.Add(3973);
            for(int i = 3980; i <= 3983; i++)
                result.Add(i);
            result.Add(3992);
            result.Add(4029);
            result.Add(4045);
            // Adds 48 codes, 4048 through 4095.
            for(int i = 4048; i <= 4095; i++)
                result.Add(i);
            for(int i = 4170; i <= 4175; i++)
                result.Add(i);
            for(int i = 4250; i <= 4253; i++)
                result.Add(i);
            for(int i = 4294; i <= 4303; i++)
                result.Add(i);
            result.Add(4347);
            for(int i = 4349; i <= 4351; i++)
                result.Add(i);
            for(int i = 4442; i <= 4446; i++)
                result.Add(i);
            for(int i = 4515; i <= 4519; i++)
                result.Add(i);
            for(int i = 4602; i <= 4607; i++)
                result.Add(i);
            result.Add(4681);
            for(int i = 4686; i <= 4687; i++)
                result.Add(i);
            result.Add(4695);
            result.Add(4697);
            for(int i = 4702; i <= 4703; i++)
                result.Add(i);
            result.Add(4745);
            for(int i = 4750; i <= 4751; i++)
                result.Add(i);
            result.Add(4785);
            for(int i = 4790; i <= 4791; i++)
                result.Add(i);
            result.Add(4799);
            result.Add(4801);
            for(int i = 4806; i <= 4807; i++)
                result.Add(i);
            result.Add(4823);
            result.Add(4881);
            for(int i = 4886; i <= 4887; i++)
                result.Add(i);
            for(int i = 4955; i <= 4958; i++)
                result.Add(i);
            for(int i = 4961; i <= 4968; i++)
                result.Add(i);
            for(int i = 4989; i <= 4991; i++)
                result.Add(i);
            for(int i = 5018; i <= 5023; i++)
                result.Add(i);
            for(int i = 5109; i <= 5120; i++)
                result.Add(i);
            for(int i = 5741; i <= 5742; i++)
                result.Add(i);
            for(int i = 5751; i <= 5759; i++)
                result.Add(i);
            for(int i = 5787; i <= 5791; i++)
                result.Add(i);
            for(int i = 5867; i <= 5869; i++)
                result.Add(i);
            for(int i = 5873; i <= 5887; i++)
                result.Add(i);
            result.Add(5901);
            for(int i = 5909; i <= 5919; i++)
                result.Add(i);
            for(int i = 5941; i <= 5951; i++)
                result.Add(i);
            for(int i = 5972; i <= 5983; i++)
                result.Add(i);
            result.Add(5997);
            result.Add(6001);
            for(int i = 6004; i <= 6015; i++)
                result.Add(i);
            for(int i = 6100; i <= 6102; i++)
                result.Add(i);
            for(int i = 6104; i <= 6106; i++)
                result.Add(i);
            for(int i = 6110; i <= 6111; i++)
                result.Add(i);
            for(int i = 6122; i <= 6127; i++)
                result.Add(i);
            for(int i = 6138; i <= 6154; i++)
                result.Add(i);
            result.Add(6159);
            for(int i = 6170; i <= 6175; i++)
                result.Add(i);
            for(int i = 6264; i <= 6271; i++)
                result.Add(i);
            // Adds 85 codes, 6315 through 6399.
            for(int i = 6315; i <= 6399; i++)
                result.Add(i);
            for(int i = 6429; i <= 6431; i++)
                result.Add(i);
            for(int i = 6444; i <= 6447; i++)
                result.Add(i);
            for(int i = 6460; i <= 6463; i++)
                result.Add(i);
            for(int i = 6465; i <= 6469; i++)
                result.Add(i);
            for(int i = 6510; i <= 6511; i++)
                result.Add(i);
            for(int i = 6517; i <= 6527; i++)
                result.Add(i);
            // The general set holds 6570 through 6575 and then 6602 through 6607. The codes 6576
            // through 6592 in between are in the first-character set, so they are accepted only
            // after index 0.
            for(int i = 6570; i <= 6575; i++)
                result.Add(i);
            for(int i = 6602; i <= 6607; i++)
                result.Add(i);
            for(int i = 6618; i <= 6623; i++)
                result.Add(i);
            // Adds 228 codes, 6684 through 6911.
            for(int i = 6684; i <= 6911; i++)
                result.Add(i);
            for(int i = 6988; i <= 6991; i++)
                result.Add(i);
            for(int i = 7002; i <= 7008; i++)
                result.Add(i);
            for(int i = 7037; i <= 7039; i++)
                result.Add(i);
            for(int i = 7083; i <= 7085; i++)
                result.Add(i);
            for(int i = 7098; i <= 7167; i++)
                result.Add(i);
            for(int i = 7224; i <= 7231; i++)
                result.Add(i);
            for(int i = 7242; i <= 7244; i++)
                result.Add(i);
            // Adds 130 codes, 7294 through 7423.
            for(int i = 7294; i <= 7423; i++)
                result.Add(i);
            for(int i = 7655; i <= 7677; i++)
                result.Add(i);
            for(int i = 7958; i <= 7959; i++)
                result.Add(i);
            for(int i = 7966; i <= 7967; i++)
                result.Add(i);
            for(int i = 8006; i <= 8007; i++)
                result.Add(i);
            for(int i = 8014; i <= 8015; i++)
                result.Add(i);
            result.Add(8024);
            result.Add(8026);
            result.Add(8028);
            result.Add(8030);
            for(int i = 8062; i <= 8063; i++)
                result.Add(i);
            result.Add(8117);
            result.Add(8133);
            for(int i = 8148; i <= 8149; i++)
                result.Add(i);
            result.Add(8156);
            for(int i = 8176; i <= 8177; i++)
                result.Add(i);
            result.Add(8181);
            result.Add(8191);
            for(int i = 8209; i <= 8210; i++)
                result.Add(i);
            result.Add(8215);
            for(int i = 8218; i <= 8219; i++)
                result.Add(i);
            for(int i = 8222; i <= 8223; i++)
                result.Add(i);
            for(int i = 8226; i <= 8228; i++)
                result.Add(i);
            result.Add(8241);
            result.Add(8244);
            for(int i = 8246; i <= 8250; i++)
                result.Add(i);
            for(int i = 8252; i <= 8259; i++)
                result.Add(i);
            for(int i = 8261; i <= 8273; i++)
                result.Add(i);
            for(int i = 8275; i <= 8286; i++)
                result.Add(i);
            for(int i = 8293; i <= 8297; i++)
                result.Add(i);
            for(int i = 8306; i <= 8307; i++)
                result.Add(i);
            for(int i = 8317; i <= 8318; i++)
                result.Add(i);
            for(int i = 8333; i <= 8335; i++)
                result.Add(i);
            // The runs 8341 through 8351 here and 8374 through 8399 next leave 8352 through 8373
            // out of this set. Those codes sit in the first-character set, so they are rejected
            // only at index 0.
            for(int i = 8341; i <= 8351; i++)
                result.Add(i);
            // Adds 26 codes, 8374 through 8399. The next general run starts at 8433, and 8400
            // through 8432 appear only in the first-character set.
            for(int i = 8374; i <= 8399; i++)
                result.Add(i);
            for(int i = 8433; i <= 8447; i++)
                result.Add(i);
            for(int i = 8528; i <= 8530; i++)
                result.Add(i);
            for(int i = 8585; i <= 8591; i++)
                result.Add(i);
            for(int i = 9001; i <= 9002; i++)
                result.Add(i);
            for(int i = 9192; i <= 9215; i++)
                result.Add(i);
            for(int i = 9255; i <= 9279; i++)
                result.Add(i);
            for(int i = 9291; i <= 9311; i++)
                result.Add(i);
            for(int i = 9886; i <= 9887; i++)
                result.Add(i);
            for(int i = 9917; i <= 9919; i++)
                result.Add(i);
            // Adds 61 codes, 9924 through 9984.
            for(int i = 9924; i <= 9984; i++)
                result.Add(i);
            result.Add(9989);
            for(int i = 9994; i <= 9995; i++)
                result.Add(i);
            result.Add(10024);
            result.Add(10060);
            result.Add(10062);
            for(int i = 10067; i <= 10069; i++)
                result.Add(i);
            result.Add(10071);
            for(int i = 10079; i <= 10080; i++)
                result.Add(i);
            for(int i = 10088; i <= 10101; i++)
                result.Add(i);
            for(int i = 10133; i <= 10135; i++)
                result.Add(i);
            result.Add(10160);
            result.Add(10175);
            for(int i = 10181; i <= 10182; i++)
                result.Add(i);
            result.Add(10187);
            for(int i = 10189; i <= 10191; i++)
                result.Add(i);
            for(int i = 10214; i <= 10223; i++)
                result.Add(i);
            for(int i = 10627; i <= 10648; i++)
                result.Add(i);
            for(int i = 10712; i <= 10715; i++)
                result.Add(i);
            for(int i = 10748; i <= 10749; i++)
                result.Add(i);
            for(int i = 11085; i <= 11087; i++)
                result.Add(i);
            // Adds 171 codes, 11093 through 11263.
            for(int i = 11093; i <= 11263; i++)
                result.Add(i);
            result.Add(11311);
            result.Add(11359);
            result.Add(11376);
            for(int i = 11390; i <= 11391; i++)
                result.Add(i);
            // This run ends at 11516 and the next starts at 11518. The skipped code 11517 is added
            // to the first-character set, so it is rejected only at index 0.
            for(int i = 11499; i <= 11516; i++)
                result.Add(i);
            for(int i = 11518; i <= 11519; i++)
                result.Add(i);
            for(int i = 11558; i <= 11567; i++)
                result.Add(i);
            for(int i = 11622; i <= 11630; i++)
                result.Add(i);
            for(int i = 11632; i <= 11647; i++)
                result.Add(i);
            for(int i = 11671; i <= 11679; i++)
                result.Add(i);
            result.Add(11687);
            result.Add(11695);
            result.Add(11703);
            result.Add(11711);
            result.Add(11719);
            result.Add(11727);
            result.Add(11735);
            result.Add(11743);
            // This run stops at 11822 and the next starts at 11824. The skipped code 11823 is in
            // the first-character set, so it is rejected only at index 0.
            for(int i = 11776; i <= 11822; i++)
                result.Add(i);
            // Adds 80 codes, 11824 through 11903.
            for(int i = 11824; i <= 11903; i++)
                result.Add(i);
            result.Add(11930);
            for(int i = 12020; i <= 12031; i++)
                result.Add(i);
            for(int i = 12246; i <= 12271; i++)
                result.Add(i);
            for(int i = 12284; i <= 12287; i++)
                result.Add(i);
            for(int i = 12312; i <= 12316; i++)
                result.Add(i);
            result.Add(12336);
            result.Add(12349);
            result.Add(12352);
            for(int i = 12439; i <= 12440; i++)
                result.Add(i);
            result.Add(12448);
            for(int i = 12544; i <= 12548; i++)
                result.Add(i);
            for(int i = 12590; i <= 12592; i++)
                result.Add(i);
            result.Add(12687);
            for(int i = 12728; i <= 12735; i++)
                result.Add(i);
            for(int i = 12772; i <= 12783; i++)
                result.Add(i);
            result.Add(12831);
            for(int i = 12868; i <= 12879; i++)
                result.Add(i);
            result.Add(13055);
            // Adds 10 codes, 19894 through 19903. The first-character set continues directly with
            // 19904 through 19967: codes below 19904 are rejected everywhere, and those from 19904
            // to 19967 only at index 0.
            for(int i = 19894; i <= 19903; i++)
                result.Add(i);
            for(int i = 40900; i <= 40959; i++)
                result.Add(i);
            // Adds 42125 through 42127. After them, 42128 through 42182 sit only in the
            // first-character set, and the general set resumes at 42183.
            for(int i = 42125; i <= 42127; i++)
                result.Add(i);
            for(int i = 42183; i <= 42239; i++)
                result.Add(i);
            for(int i = 42509; i <= 42511; i++)
                result.Add(i);
            for(int i = 42540; i <= 42559; i++)
                result.Add(i);
            for(int i = 42592; i <= 42593; i++)
                result.Add(i);
            for(int i = 42611; i <= 42619; i++)
                result.Add(i);
            result.Add(42622);
            for(int i = 42648; i <= 42751; i++)
                result.Add(i);
            for(int i = 42893; i <= 43002; i++)
                result.Add(i);
            for(int i = 43052; i <= 43071; i++)
                result.Add(i);
            for(int i = 43124; i <= 43135; i++)
                result.Add(i);
            for(int i = 43205; i <= 43215; i++)
                result.Add(i);
            for(int i = 43226; i <= 43263; i++)
                result.Add(i);
            result.Add(43311);
            // Adds 172 codes, 43348 through 43519.
            for(int i = 43348; i <= 43519; i++)
                result.Add(i);
            for(int i = 43575; i <= 43583; i++)
                result.Add(i);
            for(int i = 43598; i <= 43599; i++)
                result.Add(i);
            // Adds 422 codes, 43610 through 44031, the largest run in this set.
            for(int i = 43610; i <= 44031; i++)
                result.Add(i);
            // Adds 92 codes, 55204 through 55295. The next general value is 64046. Of the codes
            // between, 55296 through 57343 and 63561 through 63743 are rejected only at index 0,
            // and 57344 through 63560 are in neither set.
            for(int i = 55204; i <= 55295; i++)
                result.Add(i);
            for(int i = 64046; i <= 64047; i++)
                result.Add(i);
            for(int i = 64107; i <= 64111; i++)
                result.Add(i);
            for(int i = 64218; i <= 64255; i++)
                result.Add(i);
            for(int i = 64263; i <= 64274; i++)
                result.Add(i);
            for(int i = 64280; i <= 64284; i++)
                result.Add(i);
            result.Add(64311);
            result.Add(64317);
            result.Add(64319);
            result.Add(64322);
            result.Add(64325);
            for(int i = 64434; i <= 64466; i++)
                result.Add(i);
            for(int i = 64830; i <= 64847; i++)
                result.Add(i);
            for(int i = 64912; i <= 64913; i++)
                result.Add(i);
            // Adds 40 codes, 64968 through 65007.
            for(int i = 64968; i <= 65007; i++)
                result.Add(i);
            for(int i = 65022; i <= 65023; i++)
                result.Add(i);
            for(int i = 65040; i <= 65055; i++)
                result.Add(i);
            for(int i = 65063; i <= 65071; i++)
                result.Add(i);
            result.Add(65074);
            for(int i = 65093; i <= 65096; i++)
                result.Add(i);
            result.Add(65107);
            result.Add(65112);
            result.Add(65127);
            for(int i = 65132; i <= 65135; i++)
                result.Add(i);
            result.Add(65141);
            for(int i = 65277; i <= 65278; i++)
                result.Add(i);
            result.Add(65280);
            for(int i = 65375; i <= 65376; i++)
                result.Add(i);
            for(int i = 65471; i <= 65473; i++)
                result.Add(i);
            for(int i = 65480; i <= 65481; i++)
                result.Add(i);
            for(int i = 65488; i <= 65489; i++)
                result.Add(i);
            for(int i = 65496; i <= 65497; i++)
                result.Add(i);
            for(int i = 65501; i <= 65503; i++)
                result.Add(i);
            // 65511 is added alone. The codes 65512 through 65518 between it and the next run are
            // in the first-character set only.
            result.Add(65511);
            // Adds 65519 through 65528. The codes 65529 through 65533 after it are again
            // first-character only.
            for(int i = 65519; i <= 65528; i++)
                result.Add(i);
            // 65534 is the highest code in either set, so code 65535 passes every table check at
            // any position.
            result.Add(65534);
            // The returned set is stored in a static readonly field and is never modified
            // afterwards.
            return result;
        }
        /// <summary>
        /// Builds the set checked only at index 0. IsValidIdentifierChar tests this set first and
        /// then the general set, so a code listed here but absent from the general set is accepted
        /// at index 1 and later but never as the first character.
        /// </summary>
        static HashSet<int> PrepareIdentifierDisallowedFirstCharacters() {
            HashSet<int> result = new HashSet<int>();
            // 46 lies in a gap of the general set, so this entry alone decides it: a string whose
            // first code is 46 is rejected, while the same code later in the string is accepted.
            result.Add(46);
            // Adds the ten codes 48 through 57. The general set skips from 47 to 58, so these
            // codes are rejected only as the first character.
            for(int i = 48; i <= 57; i++)
                result.Add(i);
            // 63 is likewise missing from the general set, so it is rejected only at index 0.
            result.Add(63);
            for(int i = 697; i <= 698; i++)
                result.Add(i);
            for(int i = 706; i <= 710; i++)
                result.Add(i);
            result.Add(712);
            result.Add(716);
            for(int i = 718; i <= 719; i++)
                result.Add(i);
            for(int i = 722; i <= 727; i++)
                result.Add(i);
            result.Add(732);
            for(int i = 734; i <= 735; i++)
                result.Add(i);
            for(int i = 741; i <= 749; i++)
                result.Add(i);
            // Adds 129 codes, 751 through 879.
            for(int i = 751; i <= 879; i++)
                result.Add(i);
            for(int i = 884; i <= 885; i++)
                result.Add(i);
            for(int i = 900; i <= 901; i++)
                result.Add(i);
            result.Add(1014);
            for(int i = 1154; i <= 1161; i++)
                result.Add(i);
            // Adds 45 codes, 1425 through 1469.
            for(int i = 1425; i <= 1469; i++)
                result.Add(i);
            result.Add(1471);
            for(int i = 1473; i <= 1474; i++)
                result.Add(i);
            for(int i = 1476; i <= 1477; i++)
                result.Add(i);
            result.Add(1479);
            for(int i = 1536; i <= 1539; i++)
                result.Add(i);
            for(int i = 1542; i <= 1544; i++)
                result.Add(i);
            result.Add(1547);
            for(int i = 1550; i <= 1562; i++)
                result.Add(i);
            result.Add(1567);
            for(int i = 1611; i <= 1630; i++)
                result.Add(i);
            for(int i = 1632; i <= 1641; i++)
                result.Add(i);
            result.Add(1648);
            for(int i = 1750; i <= 1764; i++)
                result.Add(i);
            for(int i = 1767; i <= 1773; i++)
                result.Add(i);
            for(int i = 1776; i <= 1785; i++)
                result.Add(i);
            for(int i = 1789; i <= 1790; i++)
                result.Add(i);
            result.Add(1807);
            result.Add(1809);
            for(int i = 1840; i <= 1866; i++)
                result.Add(i);
            for(int i = 1958; i <= 1968; i++)
                result.Add(i);
            for(int i = 1984; i <= 1993; i++)
                result.Add(i);
            for(int i = 2027; i <= 2035; i++)
                result.Add(i);
            result.Add(2038);
            for(int i = 2305; i <= 2307; i++)
                result.Add(i);
            result.Add(2364);
            for(int i = 2366; i <= 2381; i++)
                result.Add(i);
            for(int i = 2385; i <= 2388; i++)
                result.Add(i);
            for(int i = 2402; i <= 2403; i++)
                result.Add(i);
            for(int i = 2406; i <= 2415; i++)
                result.Add(i);
            for(int i = 2433; i <= 2435; i++)
                result.Add(i);
            result.Add(2492);
            for(int i = 2494; i <= 2500; i++)
                result.Add(i);
            for(int i = 2503; i <= 2504; i++)
                result.Add(i);
            for(int i = 2507; i <= 2509; i++)
                result.Add(i);
            result.Add(2519);
            for(int i = 2530; i <= 2531; i++)
                result.Add(i);
            for(int i = 2534; i <= 2543; i++)
                result.Add(i);
            for(int i = 2546; i <= 2554; i++)
                result.Add(i);
            for(int i = 2561; i <= 2563; i++)
                result.Add(i);
            result.Add(2620);
            for(int i = 2622; i <= 2626; i++)
                result.Add(i);
            for(int i = 2631; i <= 2632; i++)
                result.Add(i);
            for(int i = 2635; i <= 2637; i++)
                result.Add(i);
            result.Add(2641);
            for(int i = 2662; i <= 2673; i++)
                result.Add(i);
            result.Add(2677);
            for(int i = 2689; i <= 2691; i++)
                result.Add(i);
            result.Add(2748);
            for(int i = 2750; i <= 2757; i++)
                result.Add(i);
            for(int i = 2759; i <= 2761; i++)
                result.Add(i);
            for(int i = 2763; i <= 2765; i++)
                result.Add(i);
            for(int i = 2786; i <= 2787; i++)
                result.Add(i);
            for(int i = 2790; i <= 2799; i++)
                result.Add(i);
            result.Add(2801);
            for(int i = 2817; i <= 2819; i++)
                result.Add(i);
            result.Add(2876);
            for(int i = 2878; i <= 2884; i++)
                result.Add(i);
            for(int i = 2887; i <= 2888; i++)
                result.Add(i);
            for(int i = 2891; i <= 2893; i++)
                result.Add(i);
            for(int i = 2902; i <= 2903; i++)
                result.Add(i);
            for(int i = 2914; i <= 2915; i++)
                result.Add(i);
            for(int i = 2918; i <= 2928; i++)
                result.Add(i);
            result.Add(2946);
            for(int i = 3006; i <= 3010; i++)
                result.Add(i);
            for(int i = 3014; i <= 3016; i++)
                result.Add(i);
            for(int i = 3018; i <= 3021; i++)
                result.Add(i);
            result.Add(3031);
            for(int i = 3046; i <= 3066; i++)
                result.Add(i);
            for(int i = 3073; i <= 3075; i++)
                result.Add(i);
            for(int i = 3134; i <= 3140; i++)
                result.Add(i);
            for(int i = 3142; i <= 3144; i++)
                result.Add(i);
            for(int i = 3146; i <= 3149; i++)
                result.Add(i);
            for(int i = 3157; i <= 3158; i++)
                result.Add(i);
            for(int i = 3170; i <= 3171; i++)
                result.Add(i);
            for(int i = 3174; i <= 3183; i++)
                result.Add(i);
            for(int i = 3192; i <= 3199; i++)
                result.Add(i);
            for(int i = 3202; i <= 3203; i++)
                result.Add(i);
            result.Add(3260);
            for(int i = 3262; i <= 3268; i++)
                result.Add(i);
            for(int i = 3270; i <= 3272; i++)
                result.Add(i);
            for(int i = 3274; i <= 3277; i++)
                result.Add(i);
            for(int i = 3285; i <= 3286; i++)
                result.Add(i);
            for(int i = 3298; i <= 3299; i++)
                result.Add(i);
            for(int i = 3302; i <= 3311; i++)
                result.Add(i);
            for(int i = 3313; i <= 3314; i++)
                result.Add(i);
            for(int i = 3330; i <= 3331; i++)
                result.Add(i);
            for(int i = 3390; i <= 3396; i++)
                result.Add(i);
            for(int i = 3398; i <= 3400; i++)
                result.Add(i);
            for(int i = 3402; i <= 3405; i++)
                result.Add(i);
            result.Add(3415);
            for(int i = 3426; i <= 3427; i++)
                result.Add(i);
            for(int i = 3430; i <= 3445; i++)
                result.Add(i);
            result.Add(3449);
            for(int i = 3458; i <= 3459; i++)
                result.Add(i);
            result.Add(3530);
            for(int i = 3535; i <= 3540; i++)
                result.Add(i);
            result.Add(3542);
            for(int i = 3544; i <= 3551; i++)
                result.Add(i);
            for(int i = 3570; i <= 3571; i++)
                result.Add(i);
            result.Add(3647);
            for(int i = 3664; i <= 3673; i++)
                result.Add(i);
            result.Add(3761);
            for(int i = 3764; i <= 3769; i++)
                result.Add(i);
            for(int i = 3771; i <= 3772; i++)
                result.Add(i);
            for(int i = 3784; i <= 3789; i++)
                result.Add(i);
            for(int i = 3792; i <= 3801; i++)
                result.Add(i);
            for(int i = 3841; i <= 3843; i++)
                result.Add(i);
            for(int i = 3859; i <= 3897; i++)
                result.Add(i);
            for(int i = 3902; i <= 3903; i++)
                result.Add(i);
            for(int i = 3953; i <= 3972; i++)
                result.Add(i);
            for(int i = 3974; i <= 3975; i++)
                result.Add(i);
            for(int i = 3984; i <= 3991; i++)
                result.Add(i);
            for(int i = 3993; i <= 4028; i++)
                result.Add(i);
            for(int i = 4030; i <= 4044; i++)
                result.Add(i);
            for(int i = 4046; i <= 4047; i++)
                result.Add(i);
            for(int i = 4139; i <= 4158; i++)
                result.Add(i);
            for(int i = 4160; i <= 4169; i++)
                result.Add(i);
            for(int i = 4182; i <= 4185; i++)
                result.Add(i);
            for(int i = 4190; i <= 4192; i++)
                result.Add(i);
            for(int i = 4194; i <= 4196; i++)
                result.Add(i);
            for(int i = 4199; i <= 4205; i++)
                result.Add(i);
            for(int i = 4209; i <= 4212; i++)
                result.Add(i);
            for(int i = 4226; i <= 4237; i++)
                result.Add(i);
            for(int i = 4239; i <= 4249; i++)
                result.Add(i);
            for(int i = 4254; i <= 4255; i++)
                result.Add(i);
            for(int i = 4959; i <= 4960; i++)
                result.Add(i);
            for(int i = 4969; i <= 4988; i++)
                result.Add(i);
            for(int i = 5008; i <= 5017; i++)
                result.Add(i);
            result.Add(5760);
            for(int i = 5906; i <= 5908; i++)
                result.Add(i);
            for(int i = 5938; i <= 5940; i++)
                result.Add(i);
            for(int i = 5970; i <= 5971; i++)
                result.Add(i);
            for(int i = 6002; i <= 6003; i++)
                result.Add(i);
            for(int i = 6068; i <= 6099; i++)
                result.Add(i);
            result.Add(6107);
            result.Add(6109);
            for(int i = 6112; i <= 6121; i++)
                result.Add(i);
            for(int i = 6128; i <= 6137; i++)
                result.Add(i);
            for(int i = 6155; i <= 6158; i++)
                result.Add(i);
            for(int i = 6160; i <= 6169; i++)
                result.Add(i);
            result.Add(6313);
            for(int i = 6432; i <= 6443; i++)
                result.Add(i);
            for(int i = 6448; i <= 6459; i++)
                result.Add(i);
            result.Add(6464);
            for(int i = 6470; i <= 6479; i++)
                result.Add(i);
            // Adds 17 codes, 6576 through 6592, filling the gap between two general-set runs as
            // noted there.
            for(int i = 6576; i <= 6592; i++)
                result.Add(i);
            for(int i = 6600; i <= 6601; i++)
                result.Add(i);
            for(int i = 6608; i <= 6617; i++)
                result.Add(i);
            for(int i = 6624; i <= 6655; i++)
                result.Add(i);
            for(int i = 6679; i <= 6683; i++)
                result.Add(i);
            for(int i = 6912; i <= 6916; i++)
                result.Add(i);
            for(int i = 6964; i <= 6980; i++)
                result.Add(i);
            for(int i = 6992; i <= 7001; i++)
                result.Add(i);
            for(int i = 7009; i <= 7036; i++)
                result.Add(i);
            for(int i = 7040; i <= 7042; i++)
                result.Add(i);
            for(int i = 7073; i <= 7082; i++)
                result.Add(i);
            for(int i = 7088; i <= 7097; i++)
                result.Add(i);
            for(int i = 7204; i <= 7223; i++)
                result.Add(i);
            for(int i = 7232; i <= 7241; i++)
                result.Add(i);
            for(int i = 7248; i <= 7257; i++)
                result.Add(i);
            // Adds 39 codes, 7616 through 7654. The general set starts at 7655, so codes from 7655
            // onward are rejected at every position.
            for(int i = 7616; i <= 7654; i++)
                result.Add(i);
            for(int i = 7678; i <= 7679; i++)
                result.Add(i);
            result.Add(8125);
            for(int i = 8127; i <= 8129; i++)
                result.Add(i);
            for(int i = 8141; i <= 8143; i++)
                result.Add(i);
            for(int i = 8157; i <= 8159; i++)
                result.Add(i);
            for(int i = 8173; i <= 8175; i++)
                result.Add(i);
            for(int i = 8189; i <= 8190; i++)
                result.Add(i);
            for(int i = 8192; i <= 8207; i++)
                result.Add(i);
            for(int i = 8232; i <= 8239; i++)
                result.Add(i);
            result.Add(8260);
            result.Add(8274);
            for(int i = 8287; i <= 8292; i++)
                result.Add(i);
            for(int i = 8298; i <= 8304; i++)
                result.Add(i);
            for(int i = 8309; i <= 8316; i++)
                result.Add(i);
            result.Add(8320);
            for(int i = 8325; i <= 8332; i++)
                result.Add(i);
            // Adds 22 codes, 8352 through 8373, the gap left between the general-set runs ending
            // at 8351 and starting at 8374.
            for(int i = 8352; i <= 8373; i++)
                result.Add(i);
            // Adds 33 codes, 8400 through 8432, which lie between the general-set runs ending at
            // 8399 and starting at 8433.
            for(int i = 8400; i <= 8432; i++)
                result.Add(i);
            for(int i = 8448; i <= 8449; i++)
                result.Add(i);
            result.Add(8452);
            result.Add(8454);
            result.Add(8456);
            result.Add(8468);
            for(int i = 8471; i <= 8472; i++)
                result.Add(i);
            for(int i = 8478; i <= 8480; i++)
                result.Add(i);
            result.Add(8483);
            result.Add(8485);
            result.Add(8487);
            result.Add(8489);
            result.Add(8494);
            for(int i = 8506; i <= 8507; i++)
                result.Add(i);
            for(int i = 8512; i <= 8516; i++)
                result.Add(i);
            for(int i = 8522; i <= 8525; i++)
                result.Add(i);
            result.Add(8527);
            for(int i = 8533; i <= 8538; i++)
                result.Add(i);
            result.Add(8543);
            for(int i = 8602; i <= 8657; i++)
                result.Add(i);
            result.Add(8659);
            for(int i = 8661; i <= 8703; i++)
                result.Add(i);
            result.Add(8705);
            for(int i = 8708; i <= 8710; i++)
                result.Add(i);
            for(int i = 8713; i <= 8714; i++)
                result.Add(i);
            for(int i = 8716; i <= 8718; i++)
                result.Add(i);
            result.Add(8720);
            for(int i = 8722; i <= 8724; i++)
                result.Add(i);
            for(int i = 8726; i <= 8729; i++)
                result.Add(i);
            for(int i = 8731; i <= 8732; i++)
                result.Add(i);
            for(int i = 8737; i <= 8738; i++)
                result.Add(i);
            result.Add(8740);
            result.Add(8742);
            result.Add(8749);
            for(int i = 8751; i <= 8755; i++)
                result.Add(i);
            for(int i = 8760; i <= 8763; i++)
                result.Add(i);
            for(int i = 8766; i <= 8775; i++)
                result.Add(i);
            for(int i = 8777; i <= 8779; i++)
                result.Add(i);
            for(int i = 8781; i <= 8785; i++)
                result.Add(i);
            for(int i = 8787; i <= 8799; i++)
                result.Add(i);
            for(int i = 8802; i <= 8803; i++)
                result.Add(i);
            for(int i = 8808; i <= 8809; i++)
                result.Add(i);
            for(int i = 8812; i <= 8813; i++)
                result.Add(i);
            for(int i = 8816; i <= 8833; i++)
                result.Add(i);
            for(int i = 8836; i <= 8837; i++)
                result.Add(i);
            for(int i = 8840; i <= 8852; i++)
                result.Add(i);
            for(int i = 8854; i <= 8856; i++)
                result.Add(i);
            for(int i = 8858; i <= 8868; i++)
                result.Add(i);
            for(int i = 8870; i <= 8894; i++)
                result.Add(i);
            for(int i = 8896; i <= 8977; i++)
                result.Add(i);
            for(int i = 8979; i <= 9000; i++)
                result.Add(i);
            // Adds 189 codes, 9003 through 9191. The general set holds 9001 through 9002 and 9192
            // through 9215 on either side.
            for(int i = 9003; i <= 9191; i++)
                result.Add(i);
            for(int i = 9216; i <= 9254; i++)
                result.Add(i);
            for(int i = 9280; i <= 9290; i++)
                result.Add(i);
            for(int i = 9398; i <= 9423; i++)
                result.Add(i);
            for(int i = 9450; i <= 9471; i++)
                result.Add(i);
            for(int i = 9548; i <= 9551; i++)
                result.Add(i);
            for(int i = 9589; i <= 9600; i++)
                result.Add(i);
            for(int i = 9616; i <= 9617; i++)
                result.Add(i);
            for(int i = 9622; i <= 9631; i++)
                result.Add(i);
            result.Add(9634);
            for(int i = 9642; i <= 9649; i++)
                result.Add(i);
            for(int i = 9652; i <= 9653; i++)
                result.Add(i);
            for(int i = 9656; i <= 9659; i++)
                result.Add(i);
            for(int i = 9662; i <= 9663; i++)
                result.Add(i);
            for(int i = 9666; i <= 9669; i++)
                result.Add(i);
            for(int i = 9673; i <= 9674; i++)
                result.Add(i);
            for(int i = 9676; i <= 9677; i++)
                result.Add(i);
            for(int i = 9682; i <= 9697; i++)
                result.Add(i);
            for(int i = 9702; i <= 9710; i++)
                result.Add(i);
            for(int i = 9712; i <= 9732; i++)
                result.Add(i);
            for(int i = 9735; i <= 9736; i++)
                result.Add(i);
            for(int i = 9738; i <= 9741; i++)
                result.Add(i);
            for(int i = 9744; i <= 9755; i++)
                result.Add(i);
            result.Add(9757);
            for(int i = 9759; i <= 9791; i++)
                result.Add(i);
            result.Add(9793);
            for(int i = 9795; i <= 9823; i++)
                result.Add(i);
            result.Add(9826);
            result.Add(9830);
            result.Add(9835);
            result.Add(9838);
            for(int i = 9840; i <= 9885; i++)
                result.Add(i);
            for(int i = 9888; i <= 9916; i++)
                result.Add(i);
            for(int i = 9920; i <= 9923; i++)
                result.Add(i);
            for(int i = 9985; i <= 9988; i++)
                result.Add(i);
            for(int i = 9990; i <= 9993; i++)
                result.Add(i);
            for(int i = 9996; i <= 10023; i++)
                result.Add(i);
            for(int i = 10025; i <= 10059; i++)
                result.Add(i);
            result.Add(10061);
            for(int i = 10063; i <= 10066; i++)
                result.Add(i);
            result.Add(10070);
            for(int i = 10072; i <= 10078; i++)
                result.Add(i);
            for(int i = 10081; i <= 10087; i++)
                result.Add(i);
            for(int i = 10102; i <= 10132; i++)
                result.Add(i);
            for(int i = 10136; i <= 10159; i++)
                result.Add(i);
            for(int i = 10161; i <= 10174; i++)
                result.Add(i);
            for(int i = 10176; i <= 10180; i++)
                result.Add(i);
            for(int i = 10183; i <= 10186; i++)
                result.Add(i);
            result.Add(10188);
            for(int i = 10192; i <= 10213; i++)
                result.Add(i);
            // Adds 403 codes, 10224 through 10626. The general set resumes at 10627.
            for(int i = 10224; i <= 10626; i++)
                result.Add(i);
            for(int i = 10649; i <= 10711; i++)
                result.Add(i);
            for(int i = 10716; i <= 10747; i++)
                result.Add(i);
            // Adds 335 codes, 10750 through 11084.
            for(int i = 10750; i <= 11084; i++)
                result.Add(i);
            for(int i = 11088; i <= 11092; i++)
                result.Add(i);
            for(int i = 11493; i <= 11498; i++)
                result.Add(i);
            // The single code 11517 skipped by the general set; it is rejected at index 0 only.
            result.Add(11517);
            for(int i = 11744; i <= 11775; i++)
                result.Add(i);
            // The single code 11823 skipped by the general set; it is rejected at index 0 only.
            result.Add(11823);
            for(int i = 11904; i <= 11929; i++)
                result.Add(i);
            for(int i = 11931; i <= 12019; i++)
                result.Add(i);
            // Adds 214 codes, 12032 through 12245.
            for(int i = 12032; i <= 12245; i++)
                result.Add(i);
            for(int i = 12272; i <= 12283; i++)
                result.Add(i);
            result.Add(12292);
            result.Add(12320);
            for(int i = 12330; i <= 12335; i++)
                result.Add(i);
            for(int i = 12342; i <= 12343; i++)
                result.Add(i);
            for(int i = 12350; i <= 12351; i++)
                result.Add(i);
            for(int i = 12441; i <= 12442; i++)
                result.Add(i);
            for(int i = 12688; i <= 12703; i++)
                result.Add(i);
            for(int i = 12736; i <= 12771; i++)
                result.Add(i);
            for(int i = 12829; i <= 12830; i++)
                result.Add(i);
            for(int i = 12842; i <= 12848; i++)
                result.Add(i);
            for(int i = 12851; i <= 12856; i++)
                result.Add(i);
            for(int i = 12858; i <= 12867; i++)
                result.Add(i);
            for(int i = 12880; i <= 12895; i++)
                result.Add(i);
            for(int i = 12924; i <= 12926; i++)
                result.Add(i);
            for(int i = 12928; i <= 12962; i++)
                result.Add(i);
            // Adds 86 codes, 12969 through 13054. The general set holds 13055 alone and this set
            // resumes at 13056.
            for(int i = 12969; i <= 13054; i++)
                result.Add(i);
            for(int i = 13056; i <= 13058; i++)
                result.Add(i);
            for(int i = 13060; i <= 13068; i++)
                result.Add(i);
            for(int i = 13070; i <= 13075; i++)
                result.Add(i);
            for(int i = 13077; i <= 13079; i++)
                result.Add(i);
            for(int i = 13081; i <= 13089; i++)
                result.Add(i);
            for(int i = 13092; i <= 13093; i++)
                result.Add(i);
            for(int i = 13096; i <= 13098; i++)
                result.Add(i);
            for(int i = 13100; i <= 13109; i++)
                result.Add(i);
            for(int i = 13111; i <= 13114; i++)
                result.Add(i);
            for(int i = 13116; i <= 13128; i++)
                result.Add(i);
            for(int i = 13131; i <= 13132; i++)
                result.Add(i);
            for(int i = 13134; i <= 13136; i++)
                result.Add(i);
            for(int i = 13138; i <= 13142; i++)
                result.Add(i);
            for(int i = 13144; i <= 13178; i++)
                result.Add(i);
            result.Add(13183);
            for(int i = 13189; i <= 13191; i++)
                result.Add(i);
            for(int i = 13259; i <= 13260; i++)
                result.Add(i);
            result.Add(13268);
            result.Add(13271);
            for(int i = 13273; i <= 13274; i++)
                result.Add(i);
            for(int i = 13278; i <= 13311; i++)
                result.Add(i);
            // Adds 64 codes, 19904 through 19967, continuing directly after the general set's run
            // ending at 19903.
            for(int i = 19904; i <= 19967; i++)
                result.Add(i);
            // Adds 55 codes, 42128 through 42182, between the general-set runs ending at 42127 and
            // starting at 42183.
            for(int i = 42128; i <= 42182; i++)
                result.Add(i);
            for(int i = 42528; i <= 42537; i++)
                result.Add(i);
            for(int i = 42607; i <= 42610; i++)
                result.Add(i);
            for(int i = 42620; i <= 42621; i++)
                result.Add(i);
            result.Add(42623);
            for(int i = 42752; i <= 42785; i++)
                result.Add(i);
            for(int i = 42888; i <= 42890; i++)
                result.Add(i);
            result.Add(43010);
            result.Add(43014);
            result.Add(43019);
            for(int i = 43043; i <= 43051; i++)
                result.Add(i);
            for(int i = 43136; i <= 43137; i++)
                result.Add(i);
            for(int i = 43188; i <= 43204; i++)
                result.Add(i);
            for(int i = 43216; i <= 43225; i++)
                result.Add(i);
            for(int i = 43264; i <= 43273; i++)
                result.Add(i);
            for(int i = 43302; i <= 43310; i++)
                result.Add(i);
            for(int i = 43335; i <= 43347; i++)
                result.Add(i);
            for(int i = 43561; i <= 43574; i++)
                result.Add(i);
            result.Add(43587);
            for(int i = 43596; i <= 43597; i++)
                result.Add(i);
            for(int i = 43600; i <= 43609; i++)
                result.Add(i);
            // Adds 2048 codes, 55296 through 57343, the largest run in either set. Strings are
            // tested one UTF-16 code unit at a time and never as pairs, so these codes are
            // rejected at index 0 and accepted at every later index.
            for(int i = 55296; i <= 57343; i++)
                result.Add(i);
            // Adds 183 codes, 63561 through 63743. They are absent from the general set, so they
            // are accepted after index 0.
            for(int i = 63561; i <= 63743; i++)
                result.Add(i);
            result.Add(64286);
            result.Add(64297);
            for(int i = 65020; i <= 65021; i++)
                result.Add(i);
            for(int i = 65024; i <= 65039; i++)
                result.Add(i);
            for(int i = 65056; i <= 65062; i++)
                result.Add(i);
            result.Add(65279);
            // Adds 65512 through 65518, the gap between the general set's 65511 and its run
            // starting at 65519.
            for(int i = 65512; i <= 65518; i++)
                result.Add(i);
            // Adds 65529 through 65533, between the general run ending at 65528 and its final
            // value 65534.
            for(int i = 65529; i <= 65533; i++)
                result.Add(i);
            return result;
        }
        /// <summary>
        /// Returns true as soon as CellReferenceParser.TryParse yields a result whose IsValid is
        /// true. Only otherwise does it call CompareStringWithRCRef, and it returns that call's
        /// answer. What either call does with null or empty input depends on CellReferenceParser,
        /// but IsIdent never passes such values here.
        /// </summary>
        public static bool StartsFromCellPosition(string value) {
            if (CellReferenceParser.TryParse(value).IsValid)
                return true;
            return CellReferenceParser.CompareStringWithRCRef(value);
        }
        /// <summary>
        /// The order of the two tests matters. IsValidIdentifier rejects null, empty and
        /// table-disallowed strings first, and the &amp;&amp; short-circuit means
        /// CellReferenceParser is only reached by non-empty strings that passed every character
        /// check. A string that passes the tables but satisfies StartsFromCellPosition returns
        /// false.
        /// </summary>
        public static bool IsIdent(string value) {
            if (!IsValidIdentifier(value))
                return false;
            return !StartsFromCellPosition(value);
        }
        /// <summary>
        /// Applies a looser, table-free rule: the first char must be a letter by Char.IsLetter or
        /// an underscore, and the rest must pass IsWideIdentCore. For example "_a.b1" is true,
        /// "1ab" and ".a" are false, and "a-b" is false because '-' is neither a letter, a digit,
        /// '_' nor '.'.
        /// </summary>
        public static bool IsWideIdent(string value) {
            // Null or empty returns true here, the opposite of IsValidIdentifier, which returns
            // false for the same input.
            if (string.IsNullOrEmpty(value))
                return true;
            // Rejects a leading '.' and a leading digit, although IsWideIdentCore accepts both
            // after index 0.
            if (!Char.IsLetter(value[0]) && (value[0] != '_'))
                return false;
            return IsWideIdentCore(value);
        }
        /// <summary>
        /// Differs from IsWideIdent only at index 0, where Char.IsLetterOrDigit also lets a digit
        /// through. "1ab" returns true here; ".a" is still false. Null or empty again returns true.
        /// </summary>
        public static bool IsWideIdentAllowFirstDigit(string value) {
            if (string.IsNullOrEmpty(value))
                return true;
            // This is the only test applied to value[0]. The core loop begins at index 1, so the
            // first char is never rechecked there.
            if (!Char.IsLetterOrDigit(value[0]) && (value[0] != '_'))
                return false;
            return IsWideIdentCore(value);
        }
        /// <summary>
        /// Requires a non-empty string whose index 0 the caller has already judged, which is why
        /// the loop starts at 1. For a one-character string the loop body never runs and the result
        /// is true. Char.IsLetterOrDigit accepts letters and digits beyond ASCII. Nothing checks
        /// how the dots are placed, so "a..b" and "a." both pass.
        /// </summary>
        static bool IsWideIdentCore(string value) {
            for (int i = 1; i < value.Length; i++) {
                char ch = value[i];
                // A char must fail all three tests to end the scan. In "a.b", for instance, '.' is
                // not a letter or digit but matches the explicit '.' test, so the scan continues.
                if (!Char.IsLetterOrDigit(ch) && (ch != '_') && (ch != '.'))
                    return false;
            }
            // Reached only when every char from index 1 onward passed.
            return true;
        }
        /// <summary>
        /// Returns false for null or empty input, and otherwise false at the first char that fails,
        /// without checking the rest. The whole string is passed along with each char because the
        /// leading-backslash rule depends on the string's length.
        /// </summary>
        public static bool IsValidIdentifier(string value) {
            if (String.IsNullOrEmpty(value))
                return false;
            // The index is passed so that the first-character rules apply only to value[0]. Every
            // later char is checked against the general set alone.
            for (int i = 0; i < value.Length; i++)
                if (!IsValidIdentifierChar(value[i], i, value))
                    return false;
            return true;
        }
        /// <summary>
        /// At index 0, a backslash gets special handling. A one-character string "\\" returns true
        /// at once, without even the general-set test. A two-character string starting with a
        /// backslash returns false whatever its second char is. For three or more characters, the
        /// backslash skips the first-character set and only the general set decides. Any other
        /// first char must be absent from the first-character set. At every index the result then
        /// depends on the general set. The value argument is read only for its Length in the
        /// backslash case.
        /// </summary>
        public static bool IsValidIdentifierChar(char curChar, int index, string value) {
            if (index == 0) {
                // This branch takes the place of the first-character set lookup for a leading
                // backslash.
                if (curChar == '\\') {
                    // The lone backslash returns before the general-set check on the last line.
                    if (value.Length == 1)
                        return true;
                    // Rejects strings such as "\\a" no matter what the second char is. From three
                    // characters on, the code falls through to the general-set check.
                    if (value.Length == 2)
                        return false;
                }
                else {
                    // The char converts implicitly to int for HashSet<int>.Contains, so the lookup
                    // compares the raw UTF-16 code unit value with the stored numbers.
                    if (identifierDisallowedFirstCharacters.Contains(curChar))
                        return false;
                }
            }
            // Runs for every index, including index 0 after the first-character checks have
            // passed. A first char therefore has to be absent from both sets.
            return !identifierDisallowedChars.Contains(curChar);
        }
        /// <summary>
        /// This index-free overload consults only the general set, so it matches the rule used for
        /// positions after the first. It does not apply the first-character set or the
        /// leading-backslash rule, and it will accept a first char that the three-argument overload
        /// would reject, such as code 46.
        /// </summary>
        public static bool IsValidIdentifierChar(char curChar) {
            return !identifierDisallowedChars.Contains(curChar);
        }
    }
}
