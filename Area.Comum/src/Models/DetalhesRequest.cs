/*
 * Describes a request by view, action and data, and derives a perspective name from the first two:
 * Veiculos with Detalhes gives SinoticoVeiculosDetalhesPerspectiva, and every other pair gives
 * Veiculos.
 */
using System;
using System.Web;

namespace Area.Comum.Models
{
    public class DetalhesRequest
    {
        public string View { get; set; }

        public string Action { get; set; }

        public string Data { get; set; }

        public string Perspectiva
        {
            get
            {
                // Needs non-null View and Action; the match is exact and case-sensitive.
                if(View.Equals("Veiculos") && Action.Equals("Detalhes"))
                {
                    return "SinoticoVeiculosDetalhesPerspectiva";
                }
                else
                {
                    return "Veiculos";
                }
            }
        }
    }
}
