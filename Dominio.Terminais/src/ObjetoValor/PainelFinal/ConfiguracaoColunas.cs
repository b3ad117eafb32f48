/*
 * Column settings for a panel template. Most columns appear as a Descricao string paired with an
 * Exibe flag, covering time, line, origin, destination, wheelchair, next terminal, three predicted
 * arrivals, type, approach, approach and inside-terminal texts, distance, platform and vehicle.
 */
namespace Dominio.Terminais.ObjetoValor.PainelFinal
{
    public class ConfiguracaoColunas
    {
        public int Codigo { get; set; }

        public int CodigoTemplateConfig { get; set; }

        public string DescricaoHorario { get; set; }

        public bool ExibeHorario { get; set; }

        public string DescricaoLinha { get; set; }

        public bool ExibeLinha { get; set; }

        public string DescricaoOrigem { get; set; }

        public bool ExibeOrigem { get; set; }

        public string DescricaoDestino { get; set; }

        public bool ExibeDestino { get; set; }

        public string DescricaoCadeirante { get; set; }

        public bool ExibeCadeirante { get; set; }

        public string DescricaoProximoTerminal { get; set; }

        public bool ExibeProximoTerminal { get; set; }

        public string DescricaoChegadaPrevistaUm { get; set; }

        public bool ExibeChegadaPrevistaUm { get; set; }

        public string DescricaoChegadaPrevistaDois { get; set; }

        public bool ExibeChegadaPrevistaDois { get; set; }

        public string DescricaoChegadaPrevistaTres { get; set; }

        public bool ExibeChegadaPrevistaTres { get; set; }

        public string DescricaoTipo { get; set; }

        public bool ExibeTipo { get; set; }

        public string DescricaoAproximacao { get; set; }

        public bool ExibeAproximacao { get; set; }

        public string DescricaoTextoAproximado { get; set; }

        public bool ExibeTextoAproximado { get; set; }

        public string DescricaoTextoDentroTerminal { get; set; }

        public bool ExibeTextoDentroTerminal { get; set; }

        public string DescricaoDistancia { get; set; }

        public bool ExibeDistancia { get; set; }

        /// <summary>
        /// Arredondar is a standalone flag with no Descricao partner.
        /// </summary>
        public bool Arredondar { get; set; }

        public string DescricaoPlataforma { get; set; }

        public bool ExibePlataforma { get; set; }

        public string DescricaoVeiculo { get; set; }

        public bool ExibeVeiculo { get; set; }

        /// <summary>
        /// ExibirIcone and the two ExibeIdentificador flags also have no matching Descricao text.
        /// </summary>
        public bool ExibirIcone { get; set; }

        public bool ExibeIdentificadorVeiculo { get; set; }

        public bool ExibeIdentificadorLinha { get; set; }

        /// <summary>
        /// CodigoPainel is a string here but an int in ConfiguracaoLayout, so moving values between
        /// the two needs a conversion.
        /// </summary>
        public string CodigoPainel { get; set; }

        /// <summary>
        /// Ordem and Ordenacao are free strings, and no format or allowed values are checked in
        /// this class.
        /// </summary>
        public string Ordem { get; set; }

        public string Ordenacao { get; set; } 
    }
}
