using System.Collections.Generic;
using Dominio.EditorRD.ObjetoValor.EdicaoRD;

namespace Dominio.EditorRD.ObjetoValor
{
    /// <summary>
    /// Modelo de RD no módulo de cadastro: operação, macro, descrição e as funções com os campos
    /// do modelo.
    /// </summary>
    public class ModeloRDEdicao
    {
        public int CodigoModelo { get; set; }

        public string Descricao { get; set; }

        public int CodigoOperacao { get; set; }

        public int CodigoMacro { get; set; }

        public RDDadosOperacao DadosOperacao { get; set; }

        public IEnumerable<ModeloRDAptoEdicao> Funcoes { get; set; }

        /// <summary>
        /// Descrição, operação e macro são obrigatórias.
        /// </summary>
        public bool IsValid
        {
            get { return !string.IsNullOrWhiteSpace(Descricao) && CodigoOperacao > 0 && CodigoMacro > 0; }
        }
    }
}
