/*
 * Gathers the anchor values a report needs into one flat object. Geometry and temperature figures
 * are cast to double from the anchor record, several calculated factors come from the Calculate
 * result, and names, texts and codes come from the family and the anchor's assortment. The
 * constructor only reads its three inputs and fills public fields. The parameterless constructor
 * leaves every field at its default.
 */
using TORNEVAN.Data;
using TORNEVAN.Calculate;

namespace TORNEVAN.Pdf
{
    public class PdfAnchor
    {
        public PdfAnchor() { }
        /// <summary>
        /// inputFamily, inputAnchor and inputCalcData must not be null. Nor may the nested Anchor,
        /// Assortment and SteelCoating objects, because each is dereferenced without a check.
        /// </summary>
        public PdfAnchor(Family inputFamily, Data.Anchor inputAnchor, TORNEVAN.Calculate.Calculate inputCalcData)
        {
            ccrn = (double)inputAnchor.Ccrn;
            ccrnp = inputCalcData.ccrNp;
            d0 = (double)inputAnchor.Ds;
            d = (double)inputAnchor.D;
            dnom = (double)inputAnchor.Dnom;
            // When Divation equals 29, hnom is taken from the family's hefcalc and H1 is treated
            // as an offset added to it. For example, H1 20 and hefcalc 80 give h1 100. Otherwise
            // both values come straight from the anchor record.
            if (inputFamily.Divation == 29)
            {
                hnom = inputFamily.Anchor.hefcalc;
                h1 = (double)inputAnchor.H1 + inputFamily.Anchor.hefcalc;
            }
            else
            {
                hnom = (double)inputAnchor.Hnom;
                h1 = (double)inputAnchor.H1;
            }
            df = (double)inputAnchor.Df;
            sw = (double)inputAnchor.Sw;
            tinst = (double)inputAnchor.Tinst;
            heff = (double)inputAnchor.Heff;
            If = inputCalcData.lf;
            hefcalc = (double)inputFamily.Anchor.hefcalc;
            hmin = (double)inputFamily.Anchor.Hmin;
            k = inputCalcData.k3;
            maxLongTemp = inputAnchor.LongTermTemperature;
            maxShortTemp = inputAnchor.ShortTermTemperature;

            scrn = (double)inputAnchor.Scrn;
            scrnp = inputCalcData.scrNp;
            anchorFamily = inputFamily.AnchorName;
            // A non-empty Type is appended after a dash, so AnchorName "M" with Type "T" becomes
            // "M - T". A null or empty Type leaves the name as it is.
            if (!string.IsNullOrEmpty(inputFamily.Type))
            {
                anchorFamily += " - " + inputFamily.Type;
            }
            anchorText = inputAnchor.Text1;
            anchorText2 = inputAnchor.Text2;
            introText = inputFamily.Text;
            anchorSize = inputAnchor.Assortment.Realname;
            anchorApproval = inputFamily.Approval;
            anchorReference = inputAnchor.Assortment.Artnr;

            installationID = inputFamily.InstallationID;
            deviation = (int)inputFamily.Divation;
            anchorSteel = inputFamily.SteelCoating.Name;
        }

        public double ccrn;
        public double ccrnp;
        public double d0;
        public double d;
        public double df;
        public double dnom;
        public double h1;
        public double heff;
        public double If;
        public double hmin;
        public double hnom;
        public double k;
        public double maxLongTemp;
        public double maxShortTemp;
        public double scrn;
        public double scrnp;
        public double sw;
        public double tinst;
        public string anchorText;
        public string anchorText2;
        public string anchorFamily;
        public string anchorSize;
        public string anchorApproval;
        public string anchorReference;
        public string introText;
        public string anchorSteel;
        public int installationID;
        public int deviation;
        public double hefcalc;
    }
}
