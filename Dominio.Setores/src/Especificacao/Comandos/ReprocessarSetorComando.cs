/*
 * Carries a sector reprocessing request. It has no constructor, so it is filled through its
 * setters, and any property left unset keeps its default value.
 */
using Dominio.Setores.ObjetoValor;
using InfraEstrutura.Geral;
using System;
using System.Collections.Generic;

namespace Dominio.Setores.Especificacao.Comandos
{
    public class ReprocessarSetorComando : Comando
    {
        public int CodigoSetor { get; set; }

        public int? CodigoEmpresa { get; set; }

        public int? CodigoUsuario { get; set; }

        public String NomeUsuario { get; set; }

        public DateTime DataExecucao { get; set; }

        public List<VeiculosColetaReprocessamento> VeiculosColetas { get; set; }
    }
}
