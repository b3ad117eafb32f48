/*
 * Holds, for three sensors, a column caption and the texts for the active and inactive states, one
 * property per sensor number.
 */
using Dominio.VeiculosGenerico;
using Area.Comum.Util;

namespace Dominio.VeiculosGenerico.ObjetoValor
{
    /// <summary>
    /// Classe que representa o Objeto de Valor Sensores
    /// </summary>
    public class Sensores
    {        
        public string DescricaoColunaSensor1 {get;set;}

        public string DescricaoColunaSensor2 {get;set;}

        public string DescricaoColunaSensor3 {get;set;}
        
        public string DescricaoTextoAtivoSensor1 {get;set;}
        
        public string DescricaoTextoAtivoSensor2 {get;set;}
        
        public string DescricaoTextoAtivoSensor3 {get;set;}
        
        public string DescricaoTextoInativoSensor1 {get;set;}
        
        public string DescricaoTextoInativoSensor2 {get;set;}

        public string DescricaoTextoInativoSensor3 { get; set; }
    }
}
