/*
 * A named time window for a vehicle in a company and operation; Inicio and Fim are nullable spans,
 * so either bound may be missing.
 */
using System;

namespace Contexto.CadastroFormas.Entidades
{
    public class Periodo
    {
        public int Codigo { get; set; }

        public int CodigoVeiculo { get; set; }

        public string Descricao { get; set; }

        public TimeSpan? Inicio { get; set; }

        public TimeSpan? Fim { get; set; }

        public int CodigoEmpresa { get; set; }

        public int CodigoOperacoes { get; set; }

        public virtual Empresa Empresa { get; set; }
    }
}
