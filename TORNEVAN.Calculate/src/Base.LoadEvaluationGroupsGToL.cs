/*
 * Each method sums a set of the numeric fields nsd1 to nsd9 into a matching group field, but only
 * when exactly that set is positive. Every other field the method reads must be zero.
 * LoadEvaluationGroupG reads all nine fields, LoadEvaluationGroupHI reads nsd1 to nsd6, and
 * LoadEvaluationGroupL reads nsd1 to nsd3. A group field is written only on a match. Nothing here
 * resets the group fields, so any group that does not match keeps whatever value it held before
 * the call.
 */
using NLog;



namespace TORNEVAN.Calculate
{
    public partial class Base
    {
        /// <summary>
        /// One static NLog logger is shared by every part of the partial class Base;
        /// GetCurrentClassLogger names it after the declaring class.
        /// </summary>
        private static Logger logger = LogManager.GetCurrentClassLogger();

        #region 逻辑方法

        /// <summary>
        /// Every test covers all nine fields, and each describes a different set of positive
        /// fields, so at most one group field is written per call. If any field is negative, it
        /// fails both "&gt; 0" and "== 0", so no test matches and nothing is written. The
        /// non-short-circuit "&amp;" evaluates every comparison, but gives the same result as
        /// "&amp;&amp;".
        /// </summary>
        public void LoadEvaluationGroupG()
        {
            // The two-field groups are {1,2}, {2,3}, {3,6}, {6,9}, {8,9}, {7,8}, {4,7} and {1,4}.
            // Example: nsd1 = 2, nsd2 = 3 and the other seven fields 0 gives nsdg12 = 5.
            if (this.nsd1 > 0 & this.nsd2 > 0 & this.nsd3 == 0 & this.nsd4 == 0 & this.nsd5 == 0 & this.nsd6 == 0 & this.nsd7 == 0 & this.nsd8 == 0 & this.nsd9 == 0)
            {
                this.nsdg12 = this.nsd1 + this.nsd2;
            }
            if (this.nsd1 == 0 & this.nsd2 > 0 & this.nsd3 > 0 & this.nsd4 == 0 & this.nsd5 == 0 & this.nsd6 == 0 & this.nsd7 == 0 & this.nsd8 == 0 & this.nsd9 == 0)
            {
                this.nsdg23 = this.nsd2 + this.nsd3;
            }
            if (this.nsd1 == 0 & this.nsd2 == 0 & this.nsd3 > 0 & this.nsd4 == 0 & this.nsd5 == 0 & this.nsd6 > 0 & this.nsd7 == 0 & this.nsd8 == 0 & this.nsd9 == 0)
            {
                this.nsdg36 = this.nsd3 + this.nsd6;
            }
            if (this.nsd1 == 0 & this.nsd2 == 0 & this.nsd3 == 0 & this.nsd4 == 0 & this.nsd5 == 0 & this.nsd6 > 0 & this.nsd7 == 0 & this.nsd8 == 0 & this.nsd9 > 0)
            {
                this.nsdg69 = this.nsd6 + this.nsd9;
            }
            if (this.nsd1 == 0 & this.nsd2 == 0 & this.nsd3 == 0 & this.nsd4 == 0 & this.nsd5 == 0 & this.nsd6 == 0 & this.nsd7 == 0 & this.nsd8 > 0 & this.nsd9 > 0)
            {
                this.nsdg89 = this.nsd8 + this.nsd9;
            }
            if (this.nsd1 == 0 & this.nsd2 == 0 & this.nsd3 == 0 & this.nsd4 == 0 & this.nsd5 == 0 & this.nsd6 == 0 & this.nsd7 > 0 & this.nsd8 > 0 & this.nsd9 == 0)
            {
                this.nsdg78 = this.nsd7 + this.nsd8;
            }
            if (this.nsd1 == 0 & this.nsd2 == 0 & this.nsd3 == 0 & this.nsd4 > 0 & this.nsd5 == 0 & this.nsd6 == 0 & this.nsd7 > 0 & this.nsd8 == 0 & this.nsd9 == 0)
            {
                this.nsdg47 = this.nsd4 + this.nsd7;
            }
            if (this.nsd1 > 0 & this.nsd2 == 0 & this.nsd3 == 0 & this.nsd4 > 0 & this.nsd5 == 0 & this.nsd6 == 0 & this.nsd7 == 0 & this.nsd8 == 0 & this.nsd9 == 0)
            {
                this.nsdg14 = this.nsd1 + this.nsd4;
            }
            // These three-field groups are the runs {1,2,3}, {3,6,9}, {7,8,9} and {1,4,7}. If a
            // fourth field is also positive, none of these tests match.
            if (this.nsd1 > 0 & this.nsd2 > 0 & this.nsd3 > 0 & this.nsd4 == 0 & this.nsd5 == 0 & this.nsd6 == 0 & this.nsd7 == 0 & this.nsd8 == 0 & this.nsd9 == 0)
            {
                this.nsdg123 = this.nsd1 + this.nsd2 + this.nsd3;
            }

            if (this.nsd1 == 0 & this.nsd2 == 0 & this.nsd3 > 0 & this.nsd4 == 0 & this.nsd5 == 0 & this.nsd6 > 0 & this.nsd7 == 0 & this.nsd8 == 0 & this.nsd9 > 0)
            {
                this.nsdg369 = this.nsd3 + this.nsd6 + this.nsd9;
            }
            if (this.nsd1 == 0 & this.nsd2 == 0 & this.nsd3 == 0 & this.nsd4 == 0 & this.nsd5 == 0 & this.nsd6 == 0 & this.nsd7 > 0 & this.nsd8 > 0 & this.nsd9 > 0)
            {
                this.nsdg789 = this.nsd7 + this.nsd8 + this.nsd9;
            }
            if (this.nsd1 > 0 & this.nsd2 == 0 & this.nsd3 == 0 & this.nsd4 > 0 & this.nsd5 == 0 & this.nsd6 == 0 & this.nsd7 > 0 & this.nsd8 == 0 & this.nsd9 == 0)
            {
                this.nsdg147 = this.nsd1 + this.nsd4 + this.nsd7;
            }

            // The next four triples are {1,2,4}, {2,3,6}, {6,8,9} and {4,7,8}. Each is written
            // under the same "exactly these positive" rule as the runs above.
            if (this.nsd1 > 0 & this.nsd2 > 0 & this.nsd3 == 0 & this.nsd4 > 0 & this.nsd5 == 0 & this.nsd6 == 0 & this.nsd7 == 0 & this.nsd8 == 0 & this.nsd9 == 0)
            {
                this.nsdg124 = this.nsd1 + this.nsd2 + this.nsd4;
            }
            if (this.nsd1 == 0 & this.nsd2 > 0 & this.nsd3 > 0 & this.nsd4 == 0 & this.nsd5 == 0 & this.nsd6 > 0 & this.nsd7 == 0 & this.nsd8 == 0 & this.nsd9 == 0)
            {
                this.nsdg236 = this.nsd2 + this.nsd3 + this.nsd6;
            }

            if (this.nsd1 == 0 & this.nsd2 == 0 & this.nsd3 == 0 & this.nsd4 == 0 & this.nsd5 == 0 & this.nsd6 > 0 & this.nsd7 == 0 & this.nsd8 > 0 & this.nsd9 > 0)
            {
                this.nsdg689 = this.nsd6 + this.nsd8 + this.nsd9;
            }
            if (this.nsd1 == 0 & this.nsd2 == 0 & this.nsd3 == 0 & this.nsd4 > 0 & this.nsd5 == 0 & this.nsd6 == 0 & this.nsd7 > 0 & this.nsd8 > 0 & this.nsd9 == 0)
            {
                this.nsdg478 = this.nsd4 + this.nsd7 + this.nsd8;
            }
            // nsdg124578 accepts five patterns of positive fields: {1,2,4,7}, {1,2,4,5,7},
            // {1,4,7,8}, {1,4,5,7,8} and {1,2,4,5,7,8}. nsd1, nsd4 and nsd7 are always required,
            // and nsd3, nsd6 and nsd9 must always be zero. The v variables are reused for the
            // later groups, and each one is reassigned before it is read again, so no earlier
            // result carries over.
            bool v1 = this.nsd1 > 0 & this.nsd2 > 0 & this.nsd3 == 0 & this.nsd4 > 0 & this.nsd5 == 0 & this.nsd6 == 0 & this.nsd7 > 0 & this.nsd8 == 0 & this.nsd9 == 0;
            bool v2 = this.nsd1 > 0 & this.nsd2 > 0 & this.nsd3 == 0 & this.nsd4 > 0 & this.nsd5 > 0 & this.nsd6 == 0 & this.nsd7 > 0 & this.nsd8 == 0 & this.nsd9 == 0;
            bool v3 = this.nsd1 > 0 & this.nsd2 == 0 & this.nsd3 == 0 & this.nsd4 > 0 & this.nsd5 == 0 & this.nsd6 == 0 & this.nsd7 > 0 & this.nsd8 > 0 & this.nsd9 == 0;
            bool v4 = this.nsd1 > 0 & this.nsd2 == 0 & this.nsd3 == 0 & this.nsd4 > 0 & this.nsd5 > 0 & this.nsd6 == 0 & this.nsd7 > 0 & this.nsd8 > 0 & this.nsd9 == 0;
            bool v5 = this.nsd1 > 0 & this.nsd2 > 0 & this.nsd3 == 0 & this.nsd4 > 0 & this.nsd5 > 0 & this.nsd6 == 0 & this.nsd7 > 0 & this.nsd8 > 0 & this.nsd9 == 0;
            if (v1 | v2 | v3 | v4| v5)
            {
                // The sum always adds all six fields, because fields that a pattern requires to be
                // zero contribute nothing. Example: nsd1 = 1, nsd2 = 2, nsd4 = 3, nsd7 = 4 and the
                // rest 0 matches v1, giving 1 + 2 + 3 + 0 + 4 + 0 = 10.
                this.nsdg124578  = this.nsd1 + this.nsd2 + this.nsd4 +this.nsd5 + this.nsd7 + this.nsd8;
            }
            // This is the counterpart of the test above. The five patterns are {2,3,6,9},
            // {2,3,5,6,9}, {3,6,8,9}, {3,5,6,8,9} and {2,3,5,6,8,9}. nsd3, nsd6 and nsd9 are
            // required, and nsd1, nsd4 and nsd7 must be zero.
            v1 = this.nsd1 == 0 & this.nsd2 > 0 & this.nsd3 > 0 & this.nsd4 == 0 & this.nsd5 == 0 & this.nsd6 > 0 & this.nsd7 == 0 & this.nsd8 == 0 & this.nsd9 > 0;
            v2 = this.nsd1 == 0 & this.nsd2 > 0 & this.nsd3 > 0 & this.nsd4 == 0 & this.nsd5 > 0 & this.nsd6 > 0 & this.nsd7 == 0 & this.nsd8 == 0 & this.nsd9 > 0;
            v3 = this.nsd1 == 0 & this.nsd2 == 0 & this.nsd3 > 0 & this.nsd4 == 0 & this.nsd5 == 0 & this.nsd6 > 0 & this.nsd7 == 0 & this.nsd8 > 0 & this.nsd9 > 0;
            v4 = this.nsd1 == 0 & this.nsd2 == 0 & this.nsd3 > 0 & this.nsd4 == 0 & this.nsd5 > 0 & this.nsd6 > 0 & this.nsd7 == 0 & this.nsd8 > 0 & this.nsd9 > 0;
            v5 = this.nsd1 == 0 & this.nsd2 > 0 & this.nsd3 > 0 & this.nsd4 == 0 & this.nsd5 > 0 & this.nsd6 > 0 & this.nsd7 == 0 & this.nsd8 > 0 & this.nsd9 > 0;
            if (v1 |v2 | v3 | v4|v5)
            {
                this.nsdg235689 = this.nsd2 + this.nsd3 + this.nsd5 + this.nsd6 + this.nsd8 + this.nsd9;
            }
            // nsdg123456 matches when {1,2,3,4,5}, {1,2,3,5,6} or all of nsd1 to nsd6 are
            // positive, with nsd7 to nsd9 zero.
            v1 = this.nsd1 > 0 & this.nsd2 > 0 & this.nsd3 > 0 & this.nsd4 > 0 & this.nsd5 > 0 & this.nsd6 == 0 & this.nsd7 == 0 & this.nsd8 == 0 & this.nsd9 == 0;
            v2 = this.nsd1 > 0 & this.nsd2 > 0 & this.nsd3 > 0 & this.nsd4 == 0 & this.nsd5 > 0 & this.nsd6 > 0 & this.nsd7 == 0 & this.nsd8 == 0 & this.nsd9 == 0;
            v3 = this.nsd1 > 0 & this.nsd2 > 0 & this.nsd3 > 0 & this.nsd4 > 0 & this.nsd5 > 0 & this.nsd6 > 0 & this.nsd7 == 0 & this.nsd8 == 0 & this.nsd9 == 0;
            if (v1 | v2 | v3)
            {
                this.nsdg123456 = this.nsd1 + this.nsd2 + this.nsd3 + this.nsd4 + this.nsd5 + this.nsd6;
            }
            // nsdg456789 matches when {4,5,7,8,9}, {5,6,7,8,9} or all of nsd4 to nsd9 are
            // positive, with nsd1 to nsd3 zero.
            v1 = this.nsd1 == 0 & this.nsd2 == 0 & this.nsd3 == 0 & this.nsd4 > 0 & this.nsd5 > 0 & this.nsd6 == 0 & this.nsd7 > 0 & this.nsd8 > 0 & this.nsd9 > 0;
            v2 = this.nsd1 == 0 & this.nsd2 == 0 & this.nsd3 == 0 & this.nsd4 == 0 & this.nsd5 > 0 & this.nsd6 > 0 & this.nsd7 > 0 & this.nsd8 > 0 & this.nsd9 > 0;
            v3 = this.nsd1 == 0 & this.nsd2 == 0 & this.nsd3 == 0 & this.nsd4 > 0 & this.nsd5 > 0 & this.nsd6 > 0 & this.nsd7 > 0 & this.nsd8 > 0 & this.nsd9 > 0;

            if (v1 | v2 | v3)
            {
                this.nsdg456789 = this.nsd4 + this.nsd5 + this.nsd6 + this.nsd7 + this.nsd8 + this.nsd9;
            }
            // nsdgall matches when all nine fields are positive (v1). It also matches when exactly
            // one of nsd1 (v2), nsd3 (v3), nsd7 (v4) or nsd9 (v5) is zero and the other eight are
            // positive. A zero in any other single field matches none of these.
            v1 = this.nsd1 > 0 & this.nsd2 > 0 & this.nsd3 > 0 & this.nsd4 > 0 & this.nsd5 > 0 & this.nsd6 > 0 & this.nsd7 > 0 & this.nsd8 > 0 & this.nsd9 > 0;
            v2 = this.nsd1 == 0 & this.nsd2 > 0 & this.nsd3 > 0 & this.nsd4 > 0 & this.nsd5 > 0 & this.nsd6 > 0 & this.nsd7 > 0 & this.nsd8 > 0 & this.nsd9 > 0;
            v3 = this.nsd1 > 0 & this.nsd2 > 0 & this.nsd3 == 0 & this.nsd4 > 0 & this.nsd5 > 0 & this.nsd6 > 0 & this.nsd7 > 0 & this.nsd8 > 0 & this.nsd9 > 0;
            v4 = this.nsd1 > 0 & this.nsd2 > 0 & this.nsd3 > 0 & this.nsd4 > 0 & this.nsd5 > 0 & this.nsd6 > 0 & this.nsd7 == 0 & this.nsd8 > 0 & this.nsd9 > 0;
            v5 = this.nsd1 > 0 & this.nsd2 > 0 & this.nsd3 > 0 & this.nsd4 > 0 & this.nsd5 > 0 & this.nsd6 > 0 & this.nsd7 > 0 & this.nsd8 > 0 & this.nsd9 == 0;
            if (v1 | v2 | v3 | v4 | v5)
            {
                // Example: nsd9 = 0 and the other eight fields each 1 matches v5, giving nsdgall =
                // 8.
                this.nsdgall = this.nsd1 + this.nsd2 + this.nsd3 + this.nsd4 + this.nsd5 + this.nsd6 + this.nsd7 + this.nsd8 + this.nsd9;
            }
        }
        /// <summary>
        /// The same scheme as LoadEvaluationGroupG, but over nsd1 to nsd6 only; nsd7 to nsd9 are
        /// not read, so their values do not affect any match. nsdg12, nsdg23, nsdg123, nsdg124 and
        /// nsdgall are also written by the other methods, so whichever method matched last decides
        /// their value.
        /// </summary>
        public void LoadEvaluationGroupHI()
        {
            // The pair groups here are {1,2}, {2,3}, {4,6}, {5,6}, {3,5} and {1,3}. Example: nsd3
            // = 1, nsd5 = 4 and the others 0 gives nsdg35 = 5.
            if (this.nsd1 > 0 & this.nsd2 > 0 & this.nsd3 == 0 & this.nsd4 == 0 & this.nsd5 == 0 & this.nsd6 == 0)
            {
                this.nsdg12 = this.nsd1 + this.nsd2;
            }
            if (this.nsd1 == 0 & this.nsd2 > 0 & this.nsd3 > 0 & this.nsd4 == 0 & this.nsd5 == 0 & this.nsd6 == 0)
            {
                this.nsdg23 = this.nsd2 + this.nsd3;
            }
            if (this.nsd1 == 0 & this.nsd2 == 0 & this.nsd3 == 0 & this.nsd4 > 0 & this.nsd5 == 0 & this.nsd6 > 0)
            {
                this.nsdg46 = this.nsd4 + this.nsd6;
            }
            if (this.nsd1 == 0 & this.nsd2 == 0 & this.nsd3 == 0 & this.nsd4 == 0 & this.nsd5 > 0 & this.nsd6 > 0)
            {
                this.nsdg56 = this.nsd5 + this.nsd6;
            }
            if (this.nsd1 == 0 & this.nsd2 == 0 & this.nsd3 > 0 & this.nsd4 == 0 & this.nsd5 > 0 & this.nsd6 == 0)
            {
                this.nsdg35 = this.nsd3 + this.nsd5;
            }
            if (this.nsd1 > 0 & this.nsd2 == 0 & this.nsd3 > 0 & this.nsd4 == 0 & this.nsd5 == 0 & this.nsd6 == 0)
            {
                this.nsdg13 = this.nsd1 + this.nsd3;
            }
            // The three-field groups are {1,2,4}, {2,4,6}, {4,5,6}, {3,5,6}, {1,3,5} and {1,2,3}.
            // Each requires the other three fields to be exactly zero.
            if (this.nsd1 > 0 & this.nsd2 > 0 & this.nsd3 == 0 & this.nsd4 > 0 & this.nsd5 == 0 & this.nsd6 == 0)
            {
                this.nsdg124 = this.nsd1 + this.nsd2 + this.nsd4;
            }
            if (this.nsd1 == 0 & this.nsd2 > 0 & this.nsd3 == 0 & this.nsd4 > 0 & this.nsd5 == 0 & this.nsd6 > 0)
            {
                this.nsdg246 = this.nsd2 + this.nsd4 + this.nsd6;
            }
            if (this.nsd1 == 0 & this.nsd2 == 0 & this.nsd3 == 0 & this.nsd4 > 0 & this.nsd5 > 0 & this.nsd6 > 0)
            {
                this.nsdg456 = this.nsd4 + this.nsd5 + this.nsd6;
            }
            if (this.nsd1 == 0 & this.nsd2 == 0 & this.nsd3 > 0 & this.nsd4 == 0 & this.nsd5 > 0 & this.nsd6 > 0)
            {
                this.nsdg356 = this.nsd3 + this.nsd5 + this.nsd6;
            }
            if (this.nsd1 > 0 & this.nsd2 == 0 & this.nsd3 > 0 & this.nsd4 == 0 & this.nsd5 > 0 & this.nsd6 == 0)
            {
                this.nsdg135 = this.nsd1 + this.nsd3 + this.nsd5;
            }
            if (this.nsd1 > 0 & this.nsd2 > 0 & this.nsd3 > 0 & this.nsd4 == 0 & this.nsd5 == 0 & this.nsd6 == 0)
            {
                this.nsdg123 = this.nsd1 + this.nsd2 + this.nsd3;
            }

            // The four-field groups follow the same rule: the named fields must be positive, and
            // the remaining two fields must be zero.
            if (this.nsd1 > 0 & this.nsd2 > 0 & this.nsd3 > 0 & this.nsd4 > 0 & this.nsd5 == 0 & this.nsd6 == 0)
            {
                this.nsdg1234 = this.nsd1 + this.nsd2 + this.nsd3 + this.nsd4;
            }
            if (this.nsd1 == 0 & this.nsd2 == 0 & this.nsd3 > 0 & this.nsd4 > 0 & this.nsd5 > 0 & this.nsd6 > 0)
            {
                this.nsdg3456 = this.nsd3 + this.nsd4 + this.nsd5 + this.nsd6;
            }
            if (this.nsd1 > 0 & this.nsd2 > 0 & this.nsd3 > 0 & this.nsd4 > 0 & this.nsd5 == 0 & this.nsd6 == 0)
            {
                this.nsdg1234 = this.nsd1 + this.nsd2 + this.nsd3 + this.nsd4;
            }
            if (this.nsd1 == 0 & this.nsd2 == 0 & this.nsd3 > 0 & this.nsd4 > 0 & this.nsd5 > 0 & this.nsd6 > 0)
            {
                this.nsdg3456 = this.nsd3 + this.nsd4 + this.nsd5 + this.nsd6;
            }
            if (this.nsd1 > 0 & this.nsd2 > 0 & this.nsd3 == 0 & this.nsd4 > 0 & this.nsd5 == 0 & this.nsd6 > 0)
            {
                this.nsdg1246 = this.nsd1 + this.nsd2 + this.nsd4 + this.nsd6;
            }
            if (this.nsd1 == 0 & this.nsd2 > 0 & this.nsd3 == 0 & this.nsd4 > 0 & this.nsd5 > 0 & this.nsd6 > 0)
            {
                this.nsdg2456 = this.nsd2 + this.nsd4 + this.nsd5 + this.nsd6;
            }
            if (this.nsd1 > 0 & this.nsd2 == 0 & this.nsd3 > 0 & this.nsd4 == 0 & this.nsd5 > 0 & this.nsd6 > 0)
            {
                this.nsdg1356 = this.nsd1 + this.nsd3 + this.nsd5 + this.nsd6;
            }
            if (this.nsd1 > 0 & this.nsd2 > 0 & this.nsd3 > 0 & this.nsd4 == 0 & this.nsd5 > 0 & this.nsd6 == 0)
            {
                this.nsdg1235 = this.nsd1 + this.nsd2 + this.nsd3 + this.nsd5;
            }

            // There is one five-field group for each field left at zero. Zero in nsd1 gives
            // nsdg23456, zero in nsd2 gives nsdg13456, and so on through zero in nsd6, which gives
            // nsdg12345.
            if (this.nsd1 == 0 & this.nsd2 > 0 & this.nsd3 > 0 & this.nsd4 > 0 & this.nsd5 > 0 & this.nsd6 > 0)
            {
                this.nsdg23456 = this.nsd2 + this.nsd3 + this.nsd4 + this.nsd5 + this.nsd6;
            }
            if (this.nsd1 > 0 & this.nsd2 == 0 & this.nsd3 > 0 & this.nsd4 > 0 & this.nsd5 > 0 & this.nsd6 > 0)
            {
                this.nsdg13456 = this.nsd1 + this.nsd3 + this.nsd4 + this.nsd5 + this.nsd6;
            }
            if (this.nsd1 > 0 & this.nsd2 > 0 & this.nsd3 == 0 & this.nsd4 > 0 & this.nsd5 > 0 & this.nsd6 > 0)
            {
                this.nsdg12456 = this.nsd1 + this.nsd2 + this.nsd4 + this.nsd5 + this.nsd6;
            }
            if (this.nsd1 > 0 & this.nsd2 > 0 & this.nsd3 > 0 & this.nsd4 == 0 & this.nsd5 > 0 & this.nsd6 > 0)
            {
                this.nsdg12356 = this.nsd1 + this.nsd2 + this.nsd3  + this.nsd5 + this.nsd6;
            }
            if (this.nsd1 > 0 & this.nsd2 > 0 & this.nsd3 > 0 & this.nsd4 > 0 & this.nsd5 == 0 & this.nsd6 > 0)
            {
                this.nsdg12346 = this.nsd1 + this.nsd2 + this.nsd3 + this.nsd4  + this.nsd6;
            }
            if (this.nsd1 > 0 & this.nsd2 > 0 & this.nsd3 > 0 & this.nsd4 > 0 & this.nsd5 > 0 & this.nsd6 == 0)
            {
                this.nsdg12345 = this.nsd1 + this.nsd2 + this.nsd3 + this.nsd4 + this.nsd5;
            }
            // All six fields positive writes only nsdgall. No subset group is written in the same
            // call, because every subset test needs at least one zero.
            if (this.nsd1 > 0 & this.nsd2 > 0 & this.nsd3 > 0 & this.nsd4 > 0 & this.nsd5 > 0 & this.nsd6 > 0)
            {
                this.nsdgall = this.nsd1 + this.nsd2 + this.nsd3 + this.nsd4 + this.nsd5 + this.nsd6;
            }
        }
        /// <summary>
        /// The smallest variant reads only nsd1 to nsd3. Each pair is summed when its third field
        /// is zero, and all three are summed into nsdgall when all are positive. A single positive
        /// field, no positive field, or any negative field writes nothing.
        /// </summary>
        public void LoadEvaluationGroupL()
        {
            // Example: nsd1 = 2, nsd2 = 0 and nsd3 = 5 fails this test and the {2,3} test, and
            // matches the next one, giving nsdg13 = 7.
            if (this.nsd1 > 0 & this.nsd2 > 0 & this.nsd3 == 0)
            {
                this.nsdg12 = this.nsd1 + this.nsd2;
            }
            if (this.nsd1 > 0 & this.nsd2 == 0 & this.nsd3 > 0)
            {
                this.nsdg13 = this.nsd1 + this.nsd3;
            }
            if (this.nsd1 == 0 & this.nsd2 > 0 & this.nsd3 > 0)
            {
                this.nsdg23 = this.nsd2 + this.nsd3;
            }
            if (this.nsd1 > 0 & this.nsd2 > 0 & this.nsd3 > 0)
            {
                // Example: nsd1 = 1, nsd2 = 2 and nsd3 = 3 gives nsdgall = 6, and leaves nsdg12,
                // nsdg13 and nsdg23 unchanged.
                this.nsdgall = this.nsd1 + this.nsd2 + this.nsd3;
            }
        }
        #endregion
    
    }

}
