using System;

namespace Dominio.Setores.ObjetoValor.Eventos
{
    /// <summary>
    /// Formato que representa um envio de pacote RedisMQ para informações do cumprimento de setor
    /// </summary>
    public class TSetorCumprimentoPacMan
    {
        /// <summary>
        /// Porcentagem de setor em ordem (cumprimento)
        /// </summary>
        public Double Porcentagem { get; set; }

        /// <summary>
        /// Porcentagem de setor fora de ordem (setor associado que não 
        /// respeitou ordem do cumprimento)
        /// </summary>
        public Double PorcentagemForaOrdem { get; set; }

        /// <summary>
        /// Código do setor associado
        /// </summary>
        public int CodigoSetor { get; set; }

        /// <summary>
        /// Data e hora do enviou da mensagem 
        /// </summary>
        public DateTime DataHora { get; set; }

        /// <summary>
        /// Descrição do enviou da mensagem
        /// </summary>
        public string Descricao { get; set; }
    }
}
