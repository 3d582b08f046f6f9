/*
 * Copies the calculation's concrete figures, partial factors, method flags and warnings into a
 * flat object for the report. The full constructor reads each value once from a finished Calculate
 * instance, and the parameterless one leaves the defaults.
 */
using System.Collections.Generic;
using TORNEVAN.Calculate;

namespace TORNEVAN.Pdf
{
    public class PdfCalcVariables
    {
        public PdfCalcVariables() { }
        public PdfCalcVariables(TORNEVAN.Calculate.Calculate inputCalcData)
        {
            specialCase = inputCalcData.specialCaseGeo;
            methodB = inputCalcData.methodB;
            methodC = inputCalcData.methodC;
            fckcube = inputCalcData.fckcube;
            fck = inputCalcData.fck;
            gammanrkc = inputCalcData.gammanrkc;
            gammanrkp = inputCalcData.gammanrkp;
            k1 = inputCalcData.k1;
            tRk = inputCalcData.tRk;
            tRkucr = inputCalcData.tRkucr;
            psic = inputCalcData.psic;
            m0rks = inputCalcData.m0rks;
            // l is not read directly but derived as e1 plus a3; for example, 40 and 15 give 55.
            l = inputCalcData.e1 + inputCalcData.a3;
            realConcrete = inputCalcData.realConcrete;
            realConcreteQuality = inputCalcData.realConcreteQuality;
            realFckcube = inputCalcData.realFckcube;
            realFck = inputCalcData.realFck;
            // This assigns the same list instance, so later changes made through either object are
            // seen by both.
            warningList = inputCalcData.warningList;
        }

        public bool specialCase;
        public bool methodB;
        public bool methodC;
        public double fck;
        public double realFck;
        public double fckcube;
        public double realFckcube;
        public double gammanrkc;
        public double gammanrkp;
        public double k1;
        public double l;
        public double m0rks;
        public double psic;
        public double tRk;
        public double tRkucr;
        public bool realConcrete;
        public string realConcreteQuality;
        public List<int> warningList;
    }
}
