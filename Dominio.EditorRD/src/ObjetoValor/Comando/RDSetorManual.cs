/*
 * Holds one manual sector record of an RD, as carried by ApontamentosComando: vehicle, sector,
 * time span, driver, macro, shift, state flags and its list of manual apontamentos.
 */
using Contexto.RD.Tipos;
using System;
using System.Collections.Generic;

namespace Dominio.EditorRD.ObjetoValor.Comando
{
    public class RDSetorManual
    {
        public int Codigo { get; set; }

        public int CodigoSetor { get; set; }

        /// <summary>
        /// Nullable, so a manual record need not point to a realized sector.
        /// </summary>
        public int? CodigoSetorRealizado { get; set; }

        public int CodigoVeiculo { get; set; }

        public string Controle { get; set; }

        /// <summary>
        /// Start and end are both optional, so a record may have either, both or neither set.
        /// </summary>
        public DateTime? DataHoraInicio { get; set; }

        public DateTime? DataHoraFim { get; set; }

        public DateTime? DataExecucao { get; set; }

        /// <summary>
        /// Non-nullable, so it reads as DateTime.MinValue if the caller never assigns it.
        /// </summary>
        public DateTime DataHoraInsercao { get; set; }

        public TiposLogicos Apagado { get; set; }

        public TiposLogicos Homologado { get; set; }

        /// <summary>
        /// Kept as a string, not the char used in AdicionarHistoricoRDComando.
        /// </summary>
        public string Reprovado { get; set; }

        public DateTime? DataHoraModificacao { get; set; }

        public string MatriculaMotorista { get; set; }

        public string NomeMotorista { get; set; }

        public int CodigoMacro { get; set; }

        public string Versao { get; set; }

        public string CRC { get; set; }

        public string MacroDescricao { get; set; }

        public TiposLogicos RecuperarRdOriginal { get; set; }

        public int CodigoOperacao { get; set; }
        
        public string Turno { get; set; }

        public int? CodigoTurno { get; set; }

        /// <summary>
        /// Null unless the caller assigns it, since the class never creates the list.
        /// </summary>
        public IList<RDApontamentoManual> ListaApontamentos { get; set; }

        public string Observacao { get; set; }
    }
}
