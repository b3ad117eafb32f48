/*
 * Carries the data for one RD history entry: the manual and realized sector codes it refers to,
 * its type, the acting user and time, and the homologation state.
 */
using InfraEstrutura.Geral;
using Contexto.RD.Tipos;
using System;

namespace Dominio.EditorRD.Especificacao.Comandos
{
    public class AdicionarHistoricoRDComando : Comando
    {
        public int? CodigoSetorManual { get; set; }

        public int? CodigoSetorRealizado { get; set; }

        public TiposHistoricos Tipo { get; set; }

        public int CodigoUsuario { get; set; }

        public DateTime DataHora { get; set; }

        public TiposLogicos Homologado { get; set; }

        /// <summary>
        /// Reprovado is a single char here, while RDSetorManual and RdItemProc hold it as a string.
        /// </summary>
        public char Reprovado { get; set; }

        public string NomeUsuario { get; set; }
    }
}
