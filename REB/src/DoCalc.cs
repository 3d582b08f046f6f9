using REB.Calculate;
using REB.Project;

namespace REB
{
    /// <summary>
    /// Static class ti manage the calcolation with the engine
    /// </summary>
    public static class DoCalc
    {
        /// <summary>
        /// the calcolate class managed by the engine
        /// </summary>
        public static REB.Calculate.Calculate calculate;

        /// <summary>
        /// The project data
        /// </summary>
        public static REB.Project.Base projectData;

        /// <summary>
        /// Execute the calc with the engine.
        /// </summary>
        /// <param name="data">Data from the input, transformed to the engine format</param>
        /// <returns>0 if OK, -1 if the calc has not be done</returns>
        public static int DoCalculation(REB.Project.Base data)
        {
            // Stays -1 on every early return; only StartCalc can change it.
            int ret = -1;
            // The project data and the Calculate instance are stored in static fields, so each
            // call replaces what the previous calculation left there.
            projectData = data;
            calculate = new REB.Calculate.Calculate(projectData);

            //Soft precheck
            Precheck.StartSoftPrecheck(projectData);

            //Geometry precheck
            if (!Precheck.StartGeometryPrechecks(projectData))
            {
                // The evaluation still runs after a failed geometry precheck, but the method
                // returns -1 anyway, so no calculation or printing follows.
                Evaluation.StartEvaluation(projectData, calculate);
                return ret;
            }

            //Evaluation
            else if (!Evaluation.StartEvaluation(projectData, calculate))
            {
                return ret;
            }
            //Other prechecks
            else if (!Precheck.StartEvaluationPrechecks(projectData, calculate.evaluationData))
            {
                // The evaluation prechecks read calculate.evaluationData, so they must run after
                // StartEvaluation has filled it.
                return ret;
            }

            ret = calculate.StartCalc();

            //STAMPA
            if (ret > -1)
            {
                // Results are printed only when StartCalc returns zero or more; a negative result
                // prints nothing.
                Printer.PrintResults(calculate.evaluationData, projectData);
            }

            return ret;

        }
    }
}
