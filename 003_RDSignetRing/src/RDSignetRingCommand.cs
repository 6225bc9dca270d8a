/*
 * Prompts for five values, each keeping its shown default on an empty line. It then builds a base
 * section and a seal section from them and passes both, with the two angles, to Profilo. Finally
 * it adds the two sections' curves and every curve in Profilo's Lstcurves to the document.
 */
using System.Collections.Generic;

using Rhino;
using Rhino.Commands;
using Rhino.Input;

namespace RD_SignetRing
{
    public class RDSignetRingCommand : Command
    {
        public override string EnglishName => "RD_SignetRing";

        /// <summary>
        /// Draws the base section, the seal section and the four guide curves between them.
        /// </summary>
        protected override Result RunCommand(RhinoDoc doc, RunMode mode)
        {
            double raggio = 9.0, altezza = 10.0, angolo = 90.0, angolobase = 0.0;
            int tiposez = 1;
            // The || chain stops at the first prompt that does not succeed, which in the host
            // means end of input. The command then cancels without touching the document.
            if (RhinoGet.GetNumber("Ring radius", true, ref raggio) != Result.Success
                || RhinoGet.GetInteger("Section type (1 ellipse, 2 stadium, 3 rectangle, 4 rounded square)", true, ref tiposez, 1, 4) != Result.Success
                || RhinoGet.GetNumber("Seal height", true, ref altezza) != Result.Success
                || RhinoGet.GetNumber("Angle in degrees", true, ref angolo) != Result.Success
                || RhinoGet.GetNumber("Base angle in degrees", true, ref angolobase) != Result.Success)
                return Result.Cancel;

            var par = new Parametri(raggio);
            var sezbase = new Sezione(par.Sez_Altezza, par.Sez_Larghezza, par.Sez_Lunghezza, tiposez);
            var sigillo = new Sezione(sezbase.Sez, altezza);
            var profilo = new Profilo(new List<Sezione> { sezbase, sigillo }, angolo, angolobase);
            doc.Objects.AddCurve(sezbase.Sez);
            doc.Objects.AddCurve(sigillo.Sez);
            foreach (var curva in profilo.Lstcurves)
                doc.Objects.AddCurve(curva);
            return Result.Success;
        }
    }
}
