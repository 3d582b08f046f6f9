/*
 * Runs fixed lists of groups and turns each group into a ratio. For each group a block writes sd1,
 * sd2, en1, en2 and four cd edge fields, then runs ConcreteConeFailure. When Diviation is 29 it
 * also runs CombinedConcreteConeFailure and keeps the smaller of nrkpb and nrkc. It divides the
 * group's vsdg value times gammavrkcp by k times nrkc, stores the result in its own field and
 * passes it to GetMaxGcpf with a group number. The four Group methods differ in the layout values
 * they spread, in their group lists and, for HI and L, in alphag; every block overwrites the same
 * shared fields. ShearUtilFactorGroupA folds assf, assfla and five more fields into ushear.
 */
using System;


namespace TORNEVAN.Calculate
{
    /// <summary>
    /// 驗算的基底計算類別
    /// </summary>
    public partial class Base
    {
        /// <summary>
        /// 組合套版剪力鎚 frgF
        /// </summary>
        public void GroupConcretePryoutFailGroupF() 
        {
            // Each block keeps a sum fixed. In direction 1, sd1 plus what is added to cd1p and
            // cd1n is 2 * s1; in direction 2, sd2 plus the cd2 additions is 2 * s2. Whatever span
            // is not taken as spacing is added to an edge. Here s1 goes to sd1 and s1 to cd1p, and
            // sd2 is zero, so 2 * s2 goes to cd2n. With s1 = 100, s2 = 80, c1p = 150 and c2n =
            // 200, this gives sd1 = 100, cd1p = 250, sd2 = 0 and cd2n = 360. en1 and en2 are zero
            // in every block of this file. Keep the sum when editing or adding a block.
            sd1 = s1; en1 = 0; sd2 = 0; en2 = 0; cd1p = c1p + s1;  cd1n = c1n;       cd2p = c2p;      cd2n = c2n + 2 * s2;
            // ConcreteConeFailure takes no arguments, so the fields written on the line above are
            // the only per-group input it receives. CombinedConcreteConeFailure runs only when
            // Diviation equals 29. In that case nrkc is lowered to nrkpb if nrkpb is smaller, and
            // on a tie nrkc is kept. Every block repeats this exact sequence.
            ConcreteConeFailure(); if (Diviation == 29) {
                CombinedConcreteConeFailure(); if (nrkpb < nrkc) { nrkc = nrkpb; }
            }
            // The ratio uses whichever nrkc the step above left. For example, vsdg12 = 10,
            // gammavrkcp = 1.5, k = 2 and nrkc = 30 give 15 / 60 = 0.25. If the combined step had
            // lowered nrkc to 25, the result would be 15 / 50 = 0.3. The value stays in fscpfg12
            // after the method returns.
            fscpfg12 = vsdg12 * gammavrkcp / (k * nrkc);
            // The second argument has bit 2^(d-1) set for each digit d in the result field's
            // suffix: here 3 = 1 + 2 for 12. Every call in this file follows that pattern, for
            // example 107 = 1 + 2 + 8 + 32 + 64 for 12467. Each full-group call passes 8191, which
            // has its low 13 bits all set. A new block needs a number built the same way.
            GetMaxGcpf(fscpfg12, 3);

            sd1 = s1; en1 = 0; sd2 = 0; en2 = 0; cd1p = c1p;       cd1n = c1n + s1;   cd2p = c2p;      cd2n = c2n + 2 * s2;
            ConcreteConeFailure(); if (Diviation == 29) {
                CombinedConcreteConeFailure(); if (nrkpb < nrkc) { nrkc = nrkpb; }
            }
            fscpfg23 = vsdg23 * gammavrkcp / (k * nrkc);
            GetMaxGcpf(fscpfg23, 6);

            // sd1 is zero here, so the whole 2 * s1 is added to cd1n alone, while s2 is split
            // between sd2 and cd2n.
            sd1 = 0; en1 = 0; sd2 = s2; en2 = 0; cd1p = c1p;       cd1n = c1n + 2 * s1;   cd2p = c2p;      cd2n = c2n + s2;
            ConcreteConeFailure(); if (Diviation == 29) { 
                CombinedConcreteConeFailure(); if (nrkpb < nrkc) { nrkc = nrkpb; }
            }
            fscpfg35 = vsdg35 * gammavrkcp / (k * nrkc);
            GetMaxGcpf(fscpfg35, 20);                

            sd1 = 0; en1 = 0; sd2 = s2; en2 = 0; cd1p = c1p;       cd1n = c1n + 2 * s1;   cd2p = c2p + s2; cd2n = c2n;
            ConcreteConeFailure(); if (Diviation == 29) { 
                CombinedConcreteConeFailure(); if (nrkpb < nrkc) { nrkc = nrkpb; }
            }
            fscpfg58 = vsdg58 * gammavrkcp / (k * nrkc);
            GetMaxGcpf(fscpfg58, 144);

            sd1 = s1; en1 = 0; sd2 = 0; en2 = 0; cd1p = c1p;       cd1n = c1n + s1;   cd2p = c2p + 2 * s2; cd2n = c2n;
            ConcreteConeFailure(); if (Diviation == 29) { 
                CombinedConcreteConeFailure(); if (nrkpb < nrkc) { nrkc = nrkpb; }
            }
            fscpfg78 = vsdg78 * gammavrkcp / (k * nrkc);
            GetMaxGcpf(fscpfg78, 192);

            sd1 = s1; en1 = 0; sd2 = 0; en2 = 0; cd1p = c1p + s1;  cd1n = c1n;       cd2p = c2p + 2 * s2; cd2n = c2n;
            ConcreteConeFailure(); if (Diviation == 29) {
                CombinedConcreteConeFailure(); if (nrkpb < nrkc) { nrkc = nrkpb; }
            }
            fscpfg67 = vsdg67 * gammavrkcp / (k * nrkc);
            GetMaxGcpf(fscpfg67, 96);                

            sd1 = 0; en1 = 0; sd2 = s2; en2 = 0; cd1p = c1p + 2 * s1;  cd1n = c1n;       cd2p = c2p + s2; cd2n = c2n;
            ConcreteConeFailure(); if (Diviation == 29) { 
                CombinedConcreteConeFailure(); if (nrkpb < nrkc) { nrkc = nrkpb; }
            }
            fscpfg46 = vsdg46 * gammavrkcp / (k * nrkc);
            GetMaxGcpf(fscpfg46, 40);                

            sd1 = 0; en1 = 0; sd2 = s2; en2 = 0; cd1p = c1p + 2 * s1;  cd1n = c1n;       cd2p = c2p;      cd2n = c2n + s2;
            ConcreteConeFailure(); if (Diviation == 29) { 
                CombinedConcreteConeFailure(); if (nrkpb < nrkc) { nrkc = nrkpb; }
            }
            fscpfg14 = vsdg14 * gammavrkcp / (k * nrkc);
            GetMaxGcpf(fscpfg14, 9);

            // With sd2 = 2 * s2, nothing is added to either cd2 edge. Because sd1 is zero, the
            // full 2 * s1 lands on cd1p.
            sd1 = 0; en1 = 0; sd2 = 2 * s2; en2 = 0; cd1p = c1p + 2 * s1;  cd1n = c1n;     cd2p = c2p;       cd2n = c2n;
            ConcreteConeFailure(); if (Diviation == 29) { 
                CombinedConcreteConeFailure(); if (nrkpb < nrkc) { nrkc = nrkpb; }
            }
            fscpfg146 = vsdg146 * gammavrkcp / (k * nrkc);
            GetMaxGcpf(fscpfg146, 41);

            sd1 = 2 * s1; en1 = 0; sd2 = 0; en2 = 0; cd1p = c1p;       cd1n = c1n;       cd2p = c2p;       cd2n = c2n + 2 * s2;
            ConcreteConeFailure(); if (Diviation == 29) { 
                CombinedConcreteConeFailure(); if (nrkpb < nrkc) { nrkc = nrkpb; }
            }
            fscpfg123 = vsdg123 * gammavrkcp / (k * nrkc);
            GetMaxGcpf(fscpfg123, 7);
            
            sd1 = 0; en1 = 0; sd2 = 2 * s2; en2 = 0; cd1p = c1p;       cd1n = c1n + 2 * s1;   cd2p = c2p;       cd2n = c2n;
            ConcreteConeFailure(); if (Diviation == 29) { 
                CombinedConcreteConeFailure(); if (nrkpb < nrkc) { nrkc = nrkpb; }
            }
            fscpfg358 = vsdg358 * gammavrkcp / (k * nrkc);
            GetMaxGcpf(fscpfg358, 148);                

            sd1 = 2 * s1; en1 = 0; sd2 = 0; en2 = 0; cd1p = c1p;       cd1n = c1n;    cd2p = c2p + 2 * s2; cd2n = c2n;
            ConcreteConeFailure(); if (Diviation == 29) { 
                CombinedConcreteConeFailure(); if (nrkpb < nrkc) { nrkc = nrkpb; }
            }
            fscpfg678 = vsdg678 * gammavrkcp / (k * nrkc);
            GetMaxGcpf(fscpfg678, 224);                

            // From this block on, both directions have a spacing of s1 or s2, and each is matched
            // by one s1 or s2 added to a single edge in that direction.
            sd1 = s1; en1 = 0; sd2 = s2; en2 = 0; cd1p = c1p + s1;  cd1n = c1n;    cd2p = c2p;      cd2n = c2n + s2;
            ConcreteConeFailure(); if (Diviation == 29) { 
                CombinedConcreteConeFailure(); if (nrkpb < nrkc) { nrkc = nrkpb; }
            }
            fscpfg124 = vsdg124 * gammavrkcp / (k * nrkc);
            GetMaxGcpf(fscpfg124, 11);

            sd1 = s1; en1 = 0; sd2 = s2; en2 = 0; cd1p = c1p;       cd1n = c1n + s1; cd2p = c2p;      cd2n = c2n + s2;
            ConcreteConeFailure(); if (Diviation == 29) { 
                CombinedConcreteConeFailure(); if (nrkpb < nrkc) { nrkc = nrkpb; }
            }
            fscpfg235 = vsdg235 * gammavrkcp / (k * nrkc);
            GetMaxGcpf(fscpfg235, 22);

            sd1 = s1; en1 = 0; sd2 = s2; en2 = 0; cd1p = c1p;       cd1n = c1n + s1; cd2p = c2p + s2; cd2n = c2n;
            ConcreteConeFailure(); if (Diviation == 29) { 
                CombinedConcreteConeFailure(); if (nrkpb < nrkc) { nrkc = nrkpb; }
            }
            fscpfg578 = vsdg578 * gammavrkcp / (k * nrkc);
            GetMaxGcpf(fscpfg578, 208);                

            sd1 = s1; en1 = 0; sd2 = s2; en2 = 0; cd1p = c1p + s1;  cd1n = c1n;    cd2p = c2p + s2; cd2n = c2n;
            ConcreteConeFailure(); if (Diviation == 29) { 
                CombinedConcreteConeFailure(); if (nrkpb < nrkc) { nrkc = nrkpb; }
            }
            fscpfg467 = vsdg467 * gammavrkcp / (k * nrkc);
            GetMaxGcpf(fscpfg467, 104);

            sd1 = s1; en1 = 0; sd2 = 2 * s2; en2 = 0; cd1p = c1p + s1;  cd1n = c1n;    cd2p = c2p;      cd2n = c2n;
            ConcreteConeFailure(); if (Diviation == 29) { 
                CombinedConcreteConeFailure(); if (nrkpb < nrkc) { nrkc = nrkpb; }
            }
            fscpfg12467 = vsdg12467 * gammavrkcp / (k * nrkc);
            GetMaxGcpf(fscpfg12467, 107);

            sd1 = s1; en1 = 0; sd2 = 2 * s2; en2 = 0; cd1p = c1p;       cd1n = c1n + s1; cd2p = c2p;      cd2n = c2n;
            ConcreteConeFailure(); if (Diviation == 29) { 
                CombinedConcreteConeFailure(); if (nrkpb < nrkc) { nrkc = nrkpb; }
            }
            fscpfg23578 = vsdg23578 * gammavrkcp / (k * nrkc);
            GetMaxGcpf(fscpfg23578, 214);

            // Direction 1 takes the full 2 * s1 as spacing with no edge addition, while direction
            // 2 splits s2 between sd2 and cd2n.
            sd1 = 2 * s1; en1 = 0; sd2 = s2; en2 = 0; cd1p = c1p;   cd1n = c1n;    cd2p = c2p;      cd2n = c2n + s2;
            ConcreteConeFailure(); if (Diviation == 29) { 
                CombinedConcreteConeFailure(); if (nrkpb < nrkc) { nrkc = nrkpb; }
            }
            fscpfg12345 = vsdg12345 * gammavrkcp / (k * nrkc);
            GetMaxGcpf(fscpfg12345, 31);

            sd1 = 2 * s1; en1 = 0; sd2 = s2; en2 = 0; cd1p = c1p;       cd1n = c1n;  cd2p = c2p + s2; cd2n = c2n;
            ConcreteConeFailure(); if (Diviation == 29) { 
                CombinedConcreteConeFailure(); if (nrkpb < nrkc) { nrkc = nrkpb; }
            }
            fscpfg45678 = vsdg45678 * gammavrkcp / (k * nrkc);
            GetMaxGcpf(fscpfg45678, 248);

            // The full group takes 2 * s1 and 2 * s2 as spacing and adds nothing to any edge, so
            // each cd field equals its c counterpart.
            sd1 = 2 * s1; en1 = 0; sd2 = 2 * s2; en2 = 0; cd1p = c1p;   cd1n = c1n;    cd2p = c2p; cd2n = c2n;
            ConcreteConeFailure(); if (Diviation == 29) { 
                CombinedConcreteConeFailure(); if (nrkpb < nrkc) { nrkc = nrkpb; }
            }
            fscpfgall = vsdgall * gammavrkcp / (k * nrkc);
            GetMaxGcpf(fscpfgall, 8191);
        }

        /// <summary>
        /// 組合套版剪力鎚 frgG
        /// </summary>
        public void GroupConcretePryoutFailGroupG() 
        {
            // G repeats F's block sequence and its 2 * s1 and 2 * s2 sums over a different group
            // list. The groups 12, 23, 14, 123 and all are built here with the same geometry and
            // the same vsdg fields as in F, but their results go to separate g fields.
            sd1 = s1; en1 = 0; sd2 = 0; en2 = 0; cd1p = c1p + s1;  cd1n = c1n;   cd2p = c2p;      cd2n = c2n + 2 * s2;
            ConcreteConeFailure(); if (Diviation == 29) {
                CombinedConcreteConeFailure(); if (nrkpb < nrkc) { nrkc = nrkpb; }
            }
            gscpfg12 = vsdg12 * gammavrkcp / (k * nrkc);
            GetMaxGcpf(gscpfg12, 3);

            sd1 = s1; en1 = 0; sd2 = 0; en2 = 0; cd1p = c1p;       cd1n = c1n + s1; cd2p = c2p;      cd2n = c2n + 2 * s2;
            ConcreteConeFailure(); if (Diviation == 29) { 
                CombinedConcreteConeFailure(); if (nrkpb < nrkc) { nrkc = nrkpb; }
            }
            gscpfg23 = vsdg23 * gammavrkcp / (k * nrkc);
            GetMaxGcpf(gscpfg23, 6);

            sd1 = 0; en1 = 0; sd2 = s2; en2 = 0; cd1p = c1p;       cd1n = c1n + 2 * s1; cd2p = c2p;      cd2n = c2n + s2;
            ConcreteConeFailure(); if (Diviation == 29) { 
                CombinedConcreteConeFailure(); if (nrkpb < nrkc) { nrkc = nrkpb; }
            }
            gscpfg36 = vsdg36 * gammavrkcp / (k * nrkc);
            // Mask 36 = 4 + 32 marks digits 3 and 6. G's groups reach digit 9 (bit 256), which no
            // F group uses.
            GetMaxGcpf(gscpfg36, 36);

            sd1 = 0; en1 = 0; sd2 = s2; en2 = 0; cd1p = c1p;       cd1n = c1n + 2 * s1; cd2p = c2p + s2; cd2n = c2n;
            ConcreteConeFailure(); if (Diviation == 29) { 
                CombinedConcreteConeFailure(); if (nrkpb < nrkc) { nrkc = nrkpb; }
            }
            gscpfg69 = vsdg69 * gammavrkcp / (k * nrkc);
            GetMaxGcpf(gscpfg69, 288);                

            sd1 = s1; en1 = 0; sd2 = 0; en2 = 0; cd1p = c1p;       cd1n = c1n + s1; cd2p = c2p + 2 * s2; cd2n = c2n;
            ConcreteConeFailure(); if (Diviation == 29) { 
                CombinedConcreteConeFailure(); if (nrkpb < nrkc) { nrkc = nrkpb; }
            }
            gscpfg89 = vsdg89 * gammavrkcp / (k * nrkc);
            GetMaxGcpf(gscpfg89, 384);

            sd1 = s1; en1 = 0; sd2 = 0; en2 = 0; cd1p = c1p + s1;  cd1n = c1n;   cd2p = c2p + 2 * s2; cd2n = c2n;
            ConcreteConeFailure(); if (Diviation == 29) { 
                CombinedConcreteConeFailure(); if (nrkpb < nrkc) { nrkc = nrkpb; }             
            }
            gscpfg78 = vsdg78 * gammavrkcp / (k * nrkc);
            GetMaxGcpf(gscpfg78, 192);                

            sd1 = 0; en1 = 0; sd2 = s2; en2 = 0; cd1p = c1p + 2 * s1;  cd1n = c1n;   cd2p = c2p + s2; cd2n = c2n;
            ConcreteConeFailure(); if (Diviation == 29) { 
                CombinedConcreteConeFailure(); if (nrkpb < nrkc) { nrkc = nrkpb; }
            }
            gscpfg47 = vsdg47 * gammavrkcp / (k * nrkc);
            GetMaxGcpf(gscpfg47, 72);

            sd1 = 0; en1 = 0; sd2 = s2; en2 = 0; cd1p = c1p + 2 * s1;  cd1n = c1n;   cd2p = c2p;      cd2n = c2n + s2;
            ConcreteConeFailure(); if (Diviation == 29) { 
                CombinedConcreteConeFailure(); if (nrkpb < nrkc) { nrkc = nrkpb; }
            }
            gscpfg14 = vsdg14 * gammavrkcp / (k * nrkc);
            GetMaxGcpf(gscpfg14, 9);

            sd1 = 0; en1 = 0; sd2 = 2 * s2; en2 = 0; cd1p = c1p + 2 * s1;  cd1n = c1n;   cd2p = c2p;  cd2n = c2n;
            ConcreteConeFailure(); if (Diviation == 29) { 
                CombinedConcreteConeFailure(); if (nrkpb < nrkc) { nrkc = nrkpb; }
            }
            gscpfg147 = vsdg147 * gammavrkcp / (k * nrkc);
            GetMaxGcpf(gscpfg147, 73);

            sd1 = 2 * s1; en1 = 0; sd2 = 0; en2 = 0; cd1p = c1p;       cd1n = c1n;    cd2p = c2p;    cd2n = c2n + 2 * s2;
            ConcreteConeFailure(); if (Diviation == 29) { 
                CombinedConcreteConeFailure(); if (nrkpb < nrkc) { nrkc = nrkpb; }
            }
            gscpfg123 = vsdg123 * gammavrkcp / (k * nrkc);
            GetMaxGcpf(gscpfg123, 7);

            sd1 = 0; en1 = 0; sd2 = 2 * s2; en2 = 0; cd1p = c1p;       cd1n = c1n + 2 * s1; cd2p = c2p;      cd2n = c2n;
            ConcreteConeFailure(); if (Diviation == 29) { 
                CombinedConcreteConeFailure(); if (nrkpb < nrkc) { nrkc = nrkpb; }
            }
            gscpfg369 = vsdg369 * gammavrkcp / (k * nrkc);
            GetMaxGcpf(gscpfg369, 292);

            sd1 = 2 * s1; en1 = 0; sd2 = 0; en2 = 0; cd1p = c1p;       cd1n = c1n;    cd2p = c2p + 2 * s2; cd2n = c2n;
            ConcreteConeFailure(); if (Diviation == 29) { 
                CombinedConcreteConeFailure(); if (nrkpb < nrkc) { nrkc = nrkpb; }
            }
            gscpfg789 = vsdg789 * gammavrkcp / (k * nrkc);
            GetMaxGcpf(gscpfg789, 448);

            sd1 = s1; en1 = 0; sd2 = 2 * s2; en2 = 0; cd1p = c1p + s1;  cd1n = c1n;   cd2p = c2p;      cd2n = c2n;
            ConcreteConeFailure(); if (Diviation == 29) { 
                CombinedConcreteConeFailure(); if (nrkpb < nrkc) { nrkc = nrkpb; }
            }
            // 219 = 1 + 2 + 8 + 16 + 64 + 128, matching the six digits 1, 2, 4, 5, 7 and 8 in the
            // field name.
            gscpfg124578 = vsdg124578 * gammavrkcp / (k * nrkc);
            GetMaxGcpf(gscpfg124578, 219);

            sd1 = s1; en1 = 0; sd2 = 2 * s2; en2 = 0; cd1p = c1p;         cd1n = c1n + s1;  cd2p = c2p;   cd2n = c2n;
            ConcreteConeFailure(); if (Diviation == 29) { 
                CombinedConcreteConeFailure(); if (nrkpb < nrkc) { nrkc = nrkpb; }
            }
            gscpfg235689 = vsdg235689 * gammavrkcp / (k * nrkc);
            GetMaxGcpf(gscpfg235689, 438);

            sd1 = 2 * s1; en1 = 0; sd2 = s2; en2 = 0; cd1p = c1p;         cd1n = c1n;       cd2p = c2p;   cd2n = c2n + s2;
            ConcreteConeFailure(); if (Diviation == 29) { 
                CombinedConcreteConeFailure(); if (nrkpb < nrkc) { nrkc = nrkpb; }
            }
            gscpfg123456 = vsdg123456 * gammavrkcp / (k * nrkc);
            GetMaxGcpf(gscpfg123456, 63);

            sd1 = 2 * s1; en1 = 0; sd2 = s2; en2 = 0; cd1p = c1p;            cd1n = c1n;       cd2p = c2p + s2; cd2n = c2n;
            ConcreteConeFailure(); if (Diviation == 29) { 
                CombinedConcreteConeFailure(); if (nrkpb < nrkc) { nrkc = nrkpb; }
            }
            gscpfg456789 = vsdg456789 * gammavrkcp / (k * nrkc);
            GetMaxGcpf(gscpfg456789, 504);

            sd1 = 2 * s1; en1 = 0; sd2 = 2 * s2; en2 = 0; cd1p = c1p;       cd1n = c1n;    cd2p = c2p;      cd2n = c2n;
            ConcreteConeFailure(); if (Diviation == 29) { 
                CombinedConcreteConeFailure(); if (nrkpb < nrkc) { nrkc = nrkpb; }
            }
            // This block uses the same geometry, vsdgall and mask 8191 as F's final block.
            gscpfgall = vsdgall * gammavrkcp / (k * nrkc);
            GetMaxGcpf(gscpfgall, 8191);
        }

        /// <summary>
        /// 組合套版剪力鎚 frgH,I
        /// </summary>
        public void GroupConcretePryoutFailGroupHI()
        {
            // Every block in HI and L sets alphag first because some blocks use 5.0 / 6 or 2.0 /
            // 3. Without the reset, that fraction would carry into the next block. The literals
            // have a decimal point so they are not evaluated as integer division, which would give
            // 0.
            alphag = 1;
            // The F sum rule holds here with anchorLayoutR and ap instead: sd1 plus the cd1
            // additions is 2 * anchorLayoutR, and sd2 plus the cd2 additions is 2 * ap. This block
            // splits the leftover anchorLayoutR evenly. With anchorLayoutR = 120 and ap = 90, sd1
            // = 120, cd1p and cd1n each grow by 60, sd2 = 0 and cd2n grows by 180.
            sd1 = anchorLayoutR; en1 = 0; sd2 = 0; en2 = 0; cd1p = c1p + anchorLayoutR / 2; cd1n = c1n + anchorLayoutR / 2; cd2p = c2p;   cd2n = c2n + 2 * ap;
            ConcreteConeFailure(); if (Diviation == 29) { 
                CombinedConcreteConeFailure(); if (nrkpb < nrkc) { nrkc = nrkpb; }
            }
            hscpfg12 = vsdg12 * gammavrkcp / (k * nrkc);
            GetMaxGcpf(hscpfg12, 3);

            alphag = 1;
            // Only half of anchorLayoutR is taken as sd1, and the remaining one and a half go to a
            // single edge. For anchorLayoutR = 120, sd1 = 60 and cd1n grows by 180; together with
            // sd1 that gives 240 = 2 * 120.
            sd1 = anchorLayoutR / 2; en1 = 0; sd2 = ap; en2 = 0; cd1p = c1p;               cd1n = c1n + anchorLayoutR + anchorLayoutR / 2; cd2p = c2p;   cd2n = c2n + ap;
            ConcreteConeFailure(); if (Diviation == 29) { 
                CombinedConcreteConeFailure(); if (nrkpb < nrkc) { nrkc = nrkpb; }
            }
            hscpfg24 = vsdg24 * gammavrkcp / (k * nrkc);
            GetMaxGcpf(hscpfg24, 10);

            alphag = 1;
            sd1 = anchorLayoutR / 2; en1 = 0; sd2 = ap; en2 = 0; cd1p = c1p;               cd1n = c1n + anchorLayoutR + anchorLayoutR / 2; cd2p = c2p + ap; cd2n = c2n;
            ConcreteConeFailure(); if (Diviation == 29) { 
                CombinedConcreteConeFailure(); if (nrkpb < nrkc) { nrkc = nrkpb; }
            }
            hscpfg46 = vsdg46 * gammavrkcp / (k * nrkc);
            GetMaxGcpf(hscpfg46, 40);    
        
            alphag = 1;
            sd1 = anchorLayoutR; en1 = 0; sd2 = 0; en2 = 0; cd1p = c1p + anchorLayoutR / 2; cd1n = c1n + anchorLayoutR / 2; cd2p = c2p + 2 * ap;   cd2n = c2n;
            ConcreteConeFailure(); if (Diviation == 29) { 
                CombinedConcreteConeFailure(); if (nrkpb < nrkc) { nrkc = nrkpb; }
            }
            hscpfg56 = vsdg56 * gammavrkcp / (k * nrkc);
            GetMaxGcpf(hscpfg56, 48);

            alphag = 1;
            sd1 = anchorLayoutR / 2; en1 = 0; sd2 = ap; en2 = 0; cd1p = c1p + anchorLayoutR + anchorLayoutR / 2; cd1n = c1n;       cd2p = c2p + ap; cd2n = c2n;
            ConcreteConeFailure(); if (Diviation == 29) { 
                CombinedConcreteConeFailure(); if (nrkpb < nrkc) { nrkc = nrkpb; }
            }
            hscpfg35 = vsdg35 * gammavrkcp / (k * nrkc);
            GetMaxGcpf(hscpfg35, 20);

            alphag = 1;
            sd1 = anchorLayoutR / 2; en1 = 0; sd2 = ap; en2 = 0; cd1p = c1p + anchorLayoutR + anchorLayoutR / 2; cd1n = c1n;       cd2p = c2p;      cd2n = c2n + ap;
            ConcreteConeFailure(); if (Diviation == 29) { 
                CombinedConcreteConeFailure(); if (nrkpb < nrkc) { nrkc = nrkpb; }
            }
            hscpfg13 = vsdg13 * gammavrkcp / (k * nrkc);
            GetMaxGcpf(hscpfg13, 5);

            alphag = 1;
            sd1 = anchorLayoutR / 2; en1 = 0; sd2 = 2 * ap; en2 = 0; cd1p = c1p;          cd1n = c1n + anchorLayoutR + anchorLayoutR / 2; cd2p = c2p;      cd2n = c2n;
            ConcreteConeFailure(); if (Diviation == 29) { 
                CombinedConcreteConeFailure(); if (nrkpb < nrkc) { nrkc = nrkpb; }
            }
            hscpfg246 = vsdg246 * gammavrkcp / (k * nrkc);
            GetMaxGcpf(hscpfg246, 42);

            alphag = 1;
            sd1 = anchorLayoutR / 2; en1 = 0; sd2 = 2 * ap; en2 = 0; cd1p = c1p + anchorLayoutR + anchorLayoutR / 2; cd1n = c1n;    cd2p = c2p;      cd2n = c2n;
            ConcreteConeFailure(); if (Diviation == 29) { 
                CombinedConcreteConeFailure(); if (nrkpb < nrkc) { nrkc = nrkpb; }
            }
            hscpfg135 = vsdg135 * gammavrkcp / (k * nrkc);
            GetMaxGcpf(hscpfg135, 21);

            alphag = 1;
            sd1 = 2 * anchorLayoutR; en1 = 0; sd2 = ap; en2 = 0; cd1p = c1p;                 cd1n = c1n;       cd2p = c2p;    cd2n = c2n + ap;
            ConcreteConeFailure(); if (Diviation == 29) { 
                CombinedConcreteConeFailure(); if (nrkpb < nrkc) { nrkc = nrkpb; }
            }
            hscpfg1234 = vsdg1234 * gammavrkcp / (k * nrkc);
            GetMaxGcpf(hscpfg1234, 15);

            alphag = 1;
            sd1 = 2 * anchorLayoutR; en1 = 0; sd2 = ap; en2 = 0; cd1p = c1p;                 cd1n = c1n;    cd2p = c2p + ap; cd2n = c2n;
            ConcreteConeFailure(); if (Diviation == 29) { 
                CombinedConcreteConeFailure(); if (nrkpb < nrkc) { nrkc = nrkpb; }
            }
            hscpfg3456 = vsdg3456 * gammavrkcp / (k * nrkc);
            GetMaxGcpf(hscpfg3456, 60);

            // alphag is 5.0 / 6 only in the two blocks whose sd1 is one and a half anchorLayoutR;
            // every other HI block uses 1.
            alphag = 5.0 / 6;
            sd1 = anchorLayoutR + anchorLayoutR / 2; en1 = 0; sd2 = 2 * ap; en2 = 0; cd1p = c1p;         cd1n = c1n + anchorLayoutR/2;   cd2p = c2p;        cd2n = c2n;
            ConcreteConeFailure(); if (Diviation == 29) { 
                CombinedConcreteConeFailure(); if (nrkpb < nrkc) { nrkc = nrkpb; }
            }
            hscpfg12456 = vsdg12456 * gammavrkcp / (k * nrkc);
            GetMaxGcpf(hscpfg12456, 59);

            alphag = 5.0 / 6;
            // This group has the same spacing as the previous one, but the leftover half of
            // anchorLayoutR is added to the positive edge in direction 1 instead.
            sd1 = anchorLayoutR + anchorLayoutR / 2; en1 = 0; sd2 = 2 * ap; en2 = 0; cd1p = c1p + anchorLayoutR / 2;         cd1n = c1n;    cd2p = c2p;        cd2n = c2n;
            ConcreteConeFailure(); if (Diviation == 29) { 
                CombinedConcreteConeFailure(); if (nrkpb < nrkc) { nrkc = nrkpb; }
            }
            hscpfg12356 = vsdg12356 * gammavrkcp / (k * nrkc);
            GetMaxGcpf(hscpfg12356, 55);

            alphag = 1;
            // The full group spans 2 * anchorLayoutR and 2 * ap and adds nothing to any edge. Its
            // alphag of 1 is also the value the field holds after HI returns.
            sd1 = 2 * anchorLayoutR; en1 = 0; sd2 = 2 * ap; en2 = 0; cd1p = c1p;         cd1n = c1n;    cd2p = c2p;        cd2n = c2n;
            ConcreteConeFailure(); if (Diviation == 29) { 
                CombinedConcreteConeFailure(); if (nrkpb < nrkc) { nrkc = nrkpb; }
            }
            hscpfgall = vsdgall * gammavrkcp / (k * nrkc);
            GetMaxGcpf(hscpfgall, 8191);  
        }

        /// <summary>
        /// 組合套版剪力鎚 frgL
        /// </summary>
        public void GroupConcretePryoutFailGroupL()
        {
            // In L the sums are li in direction 1 and aint in direction 2, not twice a value. In
            // all four blocks, sd1 plus the cd1 additions is li and sd2 plus the cd2 additions is
            // aint. With li = 200 and aint = 150, this block gives sd1 = 100, cd1p grown by 100
            // and sd2 = 150.
            alphag = 2.0 / 3;
            sd1 = li / 2; en1 = 0; sd2 = aint; en2 = 0; cd1p = c1p + li / 2; cd1n = c1n;   cd2p = c2p;   cd2n = c2n;
            ConcreteConeFailure(); if (Diviation == 29) { 
                CombinedConcreteConeFailure(); if (nrkpb < nrkc) { nrkc = nrkpb; }
            }
            lscpfg12 = vsdg12 * gammavrkcp / (k * nrkc);
            GetMaxGcpf(lscpfg12, 3);

            alphag = 2.0 / 3; 
            sd1 = li / 2; en1 = 0; sd2 = aint; en2 = 0; cd1p = c1p;      cd1n = c1n + li / 2;     cd2p = c2p;      cd2n = c2n;
            ConcreteConeFailure(); if (Diviation == 29) { 
                CombinedConcreteConeFailure(); if (nrkpb < nrkc) { nrkc = nrkpb; }
            }
            lscpfg13 = vsdg13 * gammavrkcp / (k * nrkc);
            GetMaxGcpf(lscpfg13, 5);

            alphag = 1;
            // This is the only L block with sd2 = 0, where the whole aint goes to cd2p, and the
            // only one with alphag = 1; the other three use 2.0 / 3.
            sd1 = li; en1 = 0; sd2 = 0; en2 = 0; cd1p = c1p;       cd1n = c1n;              cd2p = c2p + aint; cd2n = c2n;
            ConcreteConeFailure(); if (Diviation == 29) { 
                CombinedConcreteConeFailure(); if (nrkpb < nrkc) { nrkc = nrkpb; }
            }
            lscpfg23 = vsdg23 * gammavrkcp / (k * nrkc);
            GetMaxGcpf(lscpfg23, 6);

            alphag = 2.0 / 3;
            // The full group adds nothing to the edges, keeping the aint spacing in direction 2 and
            // the full li spacing in direction 1. Its mask is 8191, as in the other groups.
            sd1 = li; en1 = 0; sd2 = aint; en2 = 0; cd1p = c1p;       cd1n = c1n;              cd2p = c2p; cd2n = c2n;
            ConcreteConeFailure(); if (Diviation == 29) { 
                CombinedConcreteConeFailure(); if (nrkpb < nrkc) { nrkc = nrkpb; }
            }
            lscpfgall = vsdgall * gammavrkcp / (k * nrkc);
            GetMaxGcpf(lscpfgall, 8191);
        }
                
        
        /// <summary>
        /// 計算剪力破壞係數
        /// </summary>
        public void ShearUtilFactorGroupA()
        {
            // assf and assfla are copied into the ushear fields, which then go into SetMax
            // together with five fields this method only reads. Whatever sets those five fields
            // must run before this method.
            ushearsf   = assf;
            ushearsfla = assfla;
            // A new seven-element array is built on each call, and ushear holds what SetMax
            // returns. The qualified TORNEVAN.Calculate.Double name makes clear that this is not
            // System.Double, which is also in scope through using System.
            ushear = TORNEVAN.Calculate.Double.SetMax(new double[] { ushearsf, ushearsfla, ascef2p, ascef1n, ascef2n, ascpf, ascef1p });
        }
    }
}
