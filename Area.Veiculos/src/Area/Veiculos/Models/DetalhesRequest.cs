/*
 * Holds a details request and derives its perspective name from it. The details perspective is
 * chosen only when View is "Veiculos" and Action is "Detalhes", compared case-sensitively.
 */
namespace Area.Veiculos.Models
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
                // A null View throws here, and a null Action throws only when View matches.
                if (View.Equals("Veiculos") && Action.Equals("Detalhes"))
                {
                    return "SinoticoVeiculosDetalhesPerspectiva";
                }
                else
                {
                    return "SinoticoVeiculosPerspectiva";
                }
            }
        }
    }
}
