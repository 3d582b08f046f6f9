using System;
using System.Linq;
using OutputManager;

namespace REB.Calculate
{
    /// <summary>
    /// The calculation of one project, on what Evaluation has worked out: the anchorage or lap
    /// lengths of each verified layer of post-installed bars (EN 1992-1-1 section 8 and EOTA
    /// TR 023), their utilisations, and the shear at the joint.
    /// </summary>
    public class Calculate
    {
        public Project.Base projectData;
        public EvaluationData evaluationData;

        public Calculate(Project.Base projectData)
        {
            this.projectData = projectData;
            evaluationData = new EvaluationData(projectData);
        }

        /// <summary>
        /// Fills the verification of every verified layer and the shear check, then writes whether
        /// all of them hold (word 1136) or not (1135). Returns 0, or -1 when a length cannot be
        /// worked out (no bond strength or bar data).
        /// </summary>
        public int StartCalc()
        {
            bool verified = true;
            bool computed = true;
            NewStructure ns = evaluationData.newStructure;
            ExistingStructure es = evaluationData.existingStructure;

            evaluationData.verificationTypeUpper = VerifyLayer(evaluationData.verificationTypeUpper, projectData.newStructure.upper, ns.upperLayer,
                projectData.existingStructure.upper, es.upperLayer, ref verified, ref computed);
            evaluationData.verificationTypeBottom = VerifyLayer(evaluationData.verificationTypeBottom, projectData.newStructure.bottom, ns.bottomLayer,
                projectData.existingStructure.bottom, es.bottomLayer, ref verified, ref computed);

            ns.additionalShearVerification = null;
            if (projectData.loads.shearForce != 0)
            {
                ns.additionalShearVerification = VerifyJointShear();
                verified &= Holds(ns.additionalShearVerification.betavs);
            }

            if (!computed)
            {
                OutputManager.OutputManager.AddMessage(Level.Error, "Lengths not computed: bond strength or bar data missing");
                return -1;
            }
            OutputManager.OutputManager.AddMessage(Level.Data, Helper.Helper.getWords(verified ? "1136" : "1135"));
            return 0;
        }

        /// <summary>
        /// A layer without active new bars is not verified. A lap needs the length of both the
        /// new and the existing bars, plus the cover at the end face of the existing bars; the
        /// length is checked against the user's installation length and the product's maximum
        /// embedment depth.
        /// </summary>
        private VerificationType VerifyLayer(VerificationType type, Project.NewLayer newLayer, NSLayer nsLayer,
            Project.ExistingLayer existingLayer, ESLayer esLayer, ref bool verified, ref bool computed)
        {
            if (type == VerificationType.NotVerificated || !newLayer.active || !newLayer.longitudinal.active || nsLayer.longitudinal.rebars.Length == 0)
                return VerificationType.NotVerificated;

            Project.ReinforcementData transverse = existingLayer.active && existingLayer.transverse.active ? existingLayer.transverse : null;
            double required;
            LengthVerification length;
            if (type == VerificationType.Splice)
            {
                SpliceVerification nsSplice = nsLayer.spliceVerification;
                SpliceVerification esSplice = esLayer.spliceVerification;
                LapLength(nsSplice, newLayer.longitudinal, newLayer.bondCondition, projectData.newStructure.rebarType.fyk, nsLayer.longitudinal.rebars, transverse);
                LapLength(esSplice, existingLayer.longitudinal, existingLayer.bondCondition, projectData.existingStructure.rebarType.fyk, esLayer.longitudinal.rebars, transverse);
                nsSplice.mindist = esSplice.mindist = ClearDistance(nsLayer.longitudinal.rebars, newLayer.longitudinal.diameter, esLayer.longitudinal.rebars, existingLayer.longitudinal.diameter);
                FinalLapLength(nsSplice, newLayer.longitudinal.diameter);
                FinalLapLength(esSplice, existingLayer.longitudinal.diameter);
                required = Math.Max(nsSplice.l0final, esSplice.l0final) + projectData.existingStructure.coverToFrontFace;
                esSplice.linst = required;
                esLayer.betas = 100 * esSplice.sigmasd / esSplice.fyd;
                verified &= Holds(esLayer.betas);
                length = nsSplice;
            }
            else
            {
                AnchorageVerification anchorage = nsLayer.anchorageVerification;
                AnchorageLength(anchorage, newLayer.longitudinal, newLayer.bondCondition, projectData.newStructure.rebarType.fyk, nsLayer.longitudinal.rebars, transverse);
                required = Math.Max(anchorage.lbd, anchorage.lbmin);
                length = anchorage;
            }

            length.linst = newLayer.installationLengthActive && newLayer.installationLength > 0 ? newLayer.installationLength : required;
            nsLayer.betaValues = new BetaValues
            {
                betas = 100 * length.sigmasd / length.fyd,
                betalinst = 100 * required / length.linst
            };
            if (newLayer.lvmax > 0 && length.linst > newLayer.lvmax)
            {
                OutputManager.OutputManager.AddMessage(Level.Warning, "Lᵢₙₛₜ > lv,max = " + newLayer.lvmax + " mm");
                verified = false;
            }
            verified &= Holds(nsLayer.betaValues.betas) && Holds(nsLayer.betaValues.betalinst);
            computed &= !double.IsNaN(required) && !double.IsInfinity(required) && !double.IsNaN(nsLayer.betaValues.betas);
            return type;
        }

        /// <summary>
        /// EN 1992-1-1 8.4.3 and table 8.2 for the most stressed bar of the layer (compressed
        /// bars take alpha 1). fbd is multiplied by eta1 (0.7 for poor bond) and eta2 (bars over
        /// 32 mm). Transverse bars count as sum Ast along lb,rqd with K = 0.05 when they lie
        /// between the bars and the existing structure's face (the bars' cover tcces), else 0. p
        /// is the transverse pressure (N/mm²).
        /// </summary>
        private bool BasicLength(LengthVerification v, Project.ReinforcementData bars, Project.BondCondition bond, double fyk,
            Rebar[] rebars, Project.ReinforcementData transverse, double astmin)
        {
            double d = bars.diameter;
            double force = rebars.Max(r => r.tenstot);
            bool compression = force <= 0;
            if (compression)
                force = -rebars.Min(r => r.tenstot);

            v._as = Math.PI * d * d / 4;
            v.fyd = fyk / 1.15;
            v.sigmasd = force / v._as;
            v.fbdd = bars.fbd * (bond == Project.BondCondition.good ? 1.0 : 0.7) * (d <= 32 ? 1.0 : (132 - d) / 100);
            v.lbrqd = d / 4 * v.sigmasd / v.fbdd;
            v.lbrqdfyd = d / 4 * v.fyd / v.fbdd;

            v.alpha1 = 1;
            double cd = rebars.Min(r => r.cd);
            v.alpha2 = compression ? 1 : Limit(1 - 0.15 * (cd - d) / d, 0.7, 1);
            v.ast = 0;
            v.k = 0;
            if (transverse != null && transverse.ss > 0)
            {
                v.ast = Math.PI * Math.Pow(transverse.diameter, 2) / 4 * Math.Floor(v.lbrqd / transverse.ss);
                v.k = transverse.ConcreteCover < rebars.Min(r => r.tcces) ? 0.05 : 0;
            }
            v.lambda = (v.ast - astmin) / v._as;
            v.alpha3 = compression ? 1 : Limit(1 - v.k * v.lambda, 0.7, 1);
            v.alpha5 = compression ? 1 : Limit(1 - 0.04 * projectData.loads.transversePressure, 0.7, 1);
            return compression;
        }

        /// <summary>
        /// alpha2·alpha3·alpha5, not below 0.7 (8.4.4 (8.5)).
        /// </summary>
        private static double Alpha235(LengthVerification v)
        {
            return Math.Max(v.alpha2 * v.alpha3 * v.alpha5, 0.7);
        }

        /// <summary>
        /// 8.4.4: lbd = alpha1..alpha5·lb,rqd; lb,min = alpha_lb·max(0.3 (compression 0.6)·lb,rqd,
        /// 10 diameters, 100 mm), lb,rqd at fyd. Straight bars in slabs and walls: alpha4 = 1 and
        /// no minimum transverse area.
        /// </summary>
        private void AnchorageLength(AnchorageVerification v, Project.ReinforcementData bars, Project.BondCondition bond, double fyk,
            Rebar[] rebars, Project.ReinforcementData transverse)
        {
            v.astmin = 0;
            bool compression = BasicLength(v, bars, bond, fyk, rebars, transverse, v.astmin);
            v.alpha4 = 1;
            v.lbd = v.alpha1 * v.alpha4 * Alpha235(v) * v.lbrqd;
            v.lbmin = bars.alphalb * Math.Max((compression ? 0.6 : 0.3) * v.lbrqdfyd, Math.Max(10 * bars.diameter, 100));
        }

        /// <summary>
        /// 8.7.3: l0 = alpha1·alpha2·alpha3·alpha5·alpha6·lb,rqd; all bars are lapped at the joint
        /// (rho1 = 100 %, alpha6 = 1.5); l0,min = alpha_lb·max(0.3·alpha6·lb,rqd, 15 diameters,
        /// 200 mm), lb,rqd at fyd; sum Ast,min = As·sigma_sd/fyd.
        /// </summary>
        private void LapLength(SpliceVerification v, Project.ReinforcementData bars, Project.BondCondition bond, double fyk,
            Rebar[] rebars, Project.ReinforcementData transverse)
        {
            double d = bars.diameter;
            double force = rebars.Length > 0 ? rebars.Max(r => Math.Abs(r.tenstot)) : 0;
            v.astminb = force / (fyk / 1.15);
            BasicLength(v, bars, bond, fyk, rebars, transverse, v.astminb);
            v.alpha6 = Limit(Math.Sqrt(100 / 25.0), 1, 1.5);
            v.l0 = v.alpha1 * Alpha235(v) * v.alpha6 * v.lbrqd;
            v.l0min = bars.alphalb * Math.Max(0.3 * v.alpha6 * v.lbrqdfyd, Math.Max(15 * d, 200));
        }

        /// <summary>
        /// TR 023: a clear distance between the lapped bars over 4 diameters lengthens the lap
        /// by the difference.
        /// </summary>
        private static void FinalLapLength(SpliceVerification v, double d)
        {
            v.l0e = v.l0 + Math.Max(0, v.mindist - 4 * d);
            v.l0final = Math.Max(v.l0e, v.l0min);
        }

        /// <summary>
        /// The largest clear distance from a new bar to its nearest existing bar.
        /// </summary>
        private static double ClearDistance(Rebar[] newBars, double newDiameter, Rebar[] existingBars, double existingDiameter)
        {
            if (existingBars.Length == 0)
                return 0;
            return newBars.Max(n => existingBars.Min(e =>
                Math.Sqrt(Math.Pow(n.coordinates.Y - e.coordinates.Y, 2) + Math.Pow(n.coordinates.Z - e.coordinates.Z, 2))) - (newDiameter + existingDiameter) / 2);
        }

        /// <summary>
        /// EN 1992-1-1 6.2.5 for the joint area width × thickness of the new structure, crossed
        /// at right angles by every active new bar, on a smooth surface (c = 0.20, mu = 0.6, c
        /// taken 0 under tension), with the concrete of the existing structure:
        /// vRdi = c·fctd + mu·sigma_n + rho·fyd·mu ≤ 0.5·nu·fcd; vEdi = VEd / (z·b), z = 0.9·d.
        /// </summary>
        private AdditionalShearVerification VerifyJointShear()
        {
            Project.NewStructure pn = projectData.newStructure;
            ExistingStructure es = evaluationData.existingStructure;
            NewStructure ns = evaluationData.newStructure;
            double b = pn.dimensions.width, h = pn.dimensions.thickness;
            double depth = h / 2, astot = 0;
            foreach (var layer in new[] { Tuple.Create(pn.upper, ns.upperLayer), Tuple.Create(pn.bottom, ns.bottomLayer) })
            {
                if (layer.Item1.active && layer.Item1.longitudinal.active && layer.Item2.longitudinal.rebars.Length > 0)
                {
                    astot += layer.Item2.longitudinal.rebars.Length * Math.PI * Math.Pow(layer.Item1.longitudinal.diameter, 2) / 4;
                    depth = Math.Max(depth, h / 2 + layer.Item2.longitudinal.rebars.Max(r => Math.Abs(r.coordinates.Z)));
                }
            }

            double area = b * h;
            double sigman = Math.Min(-projectData.loads.normalForce * 1000 / area, 0.6 * es.fcd);
            double c = sigman < 0 ? 0 : 0.20, mu = 0.6;
            double vrdi = c * es.fctd + mu * sigman + astot / area * (pn.rebarType.fyk / 1.15) * mu;
            vrdi = Math.Min(vrdi, 0.5 * 0.6 * (1 - es.fck / 250) * es.fcd);
            double vedi = Math.Abs(projectData.loads.shearForce) * 1000 / (0.9 * depth * b);

            return new AdditionalShearVerification { astot = astot, vrd = vrdi, betavs = 100 * vedi / vrdi };
        }

        /// <summary>
        /// A utilisation (%) up to 100, rounded first so that bars at exactly their design yield
        /// force (WKD) hold.
        /// </summary>
        private static bool Holds(double utilisation)
        {
            return Math.Round(utilisation, 6) <= 100;
        }

        private static double Limit(double value, double min, double max)
        {
            return Math.Max(min, Math.Min(max, value));
        }
    }
}
