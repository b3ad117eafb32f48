/*
 * Per-company labels for three sensors. For each of sensors 1 to 3 it holds a column caption, the
 * text for the active state and the text for the inactive state.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace Contexto.VeiculosGenerico.Entidades
{
    public class SensorEmpresa
    {
        /// <summary>
        /// There is no Codigo member, unlike the other entities here, so CodigoEmpresa is the only
        /// integer field.
        /// </summary>
        public Int32 CodigoEmpresa { get; set; }
        public string Apagado { get; set; }
        public string DescricaoColunaSensor1 { get; set; }
        public string DescricaoColunaSensor2 { get; set; }
        public string DescricaoColunaSensor3 { get; set; }
        public string DescricaoTextoAtivoSensor1 { get; set; }
        public string DescricaoTextoAtivoSensor2 { get; set; }
        public string DescricaoTextoAtivoSensor3 { get; set; }
        public string DescricaoTextoInativoSensor1 { get; set; }
        public string DescricaoTextoInativoSensor2 { get; set; }
        public string DescricaoTextoInativoSensor3 { get; set; }

    }
}
