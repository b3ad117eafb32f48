/*
 * Describes one street segment of a route and flags it as nonconforming when any of its four
 * descriptive texts is missing. It also carries distance, type, schedule and an edited flag.
 */
#region using directives

using System.Collections.Generic;

#endregion

namespace Dominio.EditorRotas.ObjetoValor
{
    public class InconformidadesTrechos
    {
        #region Properties

        public int Codigo { get; set; }
        
        public int CodigoRota { get; set; }
        
        public string Rua { get; set; }
        
        public string TransversalInicio { get; set; }
        
        public string TransversalFim { get; set; }
        
        public string Instrucao { get; set; }

        public bool Inconforme
        {
            get 
            { 
                // Null, empty and whitespace-only values all count as missing. Distancia, Tipo and
                // Horario play no part in the flag.
                return string.IsNullOrWhiteSpace(Rua) ||
                    string.IsNullOrWhiteSpace(TransversalInicio) ||
                    string.IsNullOrWhiteSpace(TransversalFim) ||
                        string.IsNullOrWhiteSpace(Instrucao);
            }
        }

        public int? Distancia { get; set; }
        public string Tipo { get; set; }
        public string Horario { get; set; }
        public bool Alterado { get; set; }
        public List<RotaHorarios> RotaHorarios { set; get; }
        #endregion
    }
}
