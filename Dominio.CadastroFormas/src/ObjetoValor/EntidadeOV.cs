/*
 * Value object carrying an entity's code, group, identifier, description, a string value, a field
 * code and its list of TabelaVerticalRepositorio entries.
 */
using Contexto.CadastroFormas.Entidades;
using System.Collections.Generic;

namespace Dominio.CadastroFormas.ObjetoValor
{
    public class EntidadeOV
    {
        public int Codigo { get; set; }

        public int CodigoGrupoEntidade { get; set; }

        public string Identificador { get; set; }

        public string Descricao { get; set; }

        public string ValorString { get; set; }

        public int CodigoCampo { get; set; }

        public List<TabelaVerticalRepositorio> Repositorios { get; set; }
    }
}
