/*
 * Bundles a batch of RDs to homologate, each given by code and origin, with the user acting on
 * them.
 */
using Dominio.EditorRD.ObjetoValor;
using InfraEstrutura.Geral;
using System.Collections.Generic;

namespace Dominio.EditorRD.Especificacao.Comandos
{
    public class HomologarEmMassaComando : Comando
    {
        public List<RDHomolog> Rds { get; set; }

        public int CodigoUsuario { get; set; }

        public string NomeUsuario { get; set; }

        public HomologarEmMassaComando(List<RDHomolog> rds, int codigoUsuario, string nomeUsuario)
        {
            // The list is kept as passed, so an empty or null list is not rejected here.
            Rds = rds;
            CodigoUsuario = codigoUsuario;
            NomeUsuario = nomeUsuario;
        }
    }
}
