/*
 * Extends TabelaRepositorioCampo with company, session, vehicle and operation codes, and reduces
 * the inherited value fields to one key text.
 */
using Contexto.Setores.Entidades;

namespace Dominio.Setores.ObjetoValor
{
    public class MotoristaTabelaRepositorio : TabelaRepositorioCampo
    {
        public int CodigoEmpresa { get; set; }

        public string Sessao { get; set; }

        public int CodigoVeiculo { get; set; }

        public int CodigoOperacao { get; set; }

        /// <summary>
        /// Takes the first value set, in the order ValorString, ValorInteiro, ValorFloat, with an
        /// empty string counting as unset. Returns null when none is set; numbers are written in
        /// the current culture.
        /// </summary>
        public string ChaveEstrangeiraRepositorio
        {
            get
            {
                if (!string.IsNullOrEmpty(this.ValorString))
                    return this.ValorString;
                else if (this.ValorInteiro.HasValue)
                    return this.ValorInteiro.Value.ToString();
                else if (this.ValorFloat.HasValue)
                    return this.ValorFloat.Value.ToString();

                return null;
            }
        }    
    }
}
