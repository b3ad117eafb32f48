/*
 * Adds a driver's Matricula, name, online and CCOAtivo flags and operator code to UltimaMsg.
 */
namespace Dominio.ChatWeb.ObjetoValor
{
    public class Motorista : UltimaMsg
    {        
        public string Matricula { get; set; }
        public string Nome { get; set; }
        public bool MotoristaOnline { get; set; }
        public bool CCOAtivo { get; set; }
        public int CodigoOperador { get; set; }

    }
}
