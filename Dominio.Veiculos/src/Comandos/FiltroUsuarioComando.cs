/*
 * Collects a user's filter selections and copies them into a FiltroUsuario entity through
 * ToFiltroUsuario. The constructor picks one of two shapes. When a vehicle list is given, it keeps
 * only Veiculos among the list filters. Otherwise it keeps terminals, lines, origin lines,
 * operations, alarm types, alarm status, drivers, FCV states and tables. The FCV status, date and
 * both codes are set in either case.
 */
using InfraEstrutura;
using System;
using System.Collections.Generic;

namespace Dominio.Veiculos.Comandos
{
    public class FiltroUsuarioComando
    {
        public int Codigo { get; set; }

        public int CodigoUsuario { get; set; }

        public FiltroUsuarioComando
        (
            int codigoUsuario, int codigoUsuarioFiltro, string Terminais, string Linhas, string LinhasOrigens,
            string Veiculos, List<Comum.ObjetoValor.ItemLista> Tabelas, string TiposAlarmes, string StatusFcv,
            string StatusAlarme, DateTime dataHora, string motoristas, string operacoes, string estadosFCVAtiva,
            string estadosFCVFinalizada
        )
        {
            // Any non-blank Veiculos wins, so if Veiculos and Linhas are both supplied, Linhas
            // stays null. A whitespace-only Veiculos counts as blank and takes the else branch.
            if (!string.IsNullOrWhiteSpace(Veiculos))
            {
                this.Veiculos = Veiculos;
            }
            else
            {
                this.Terminais = Terminais;
                this.Linhas = Linhas;
                this.LinhasOrigens = LinhasOrigens;
                this.Operacoes = operacoes;
                this.TiposAlarmes = TiposAlarmes;
                this.StatusAlarme = StatusAlarme;
                this.Motoristas = motoristas;
                this.EstadosFCVAtiva = estadosFCVAtiva;
                this.EstadosFCVFinalizada = estadosFCVFinalizada;

                // Tabelas is stored as ToJson text. A null or empty list becomes an empty string,
                // whereas in the vehicle branch Tabelas stays null.
                if (Tabelas != null && Tabelas.Count > 0)
                    this.Tabelas = Tabelas.ToJson();
                else
                    this.Tabelas = string.Empty;
            }

            // The first constructor argument becomes CodigoUsuario and the second becomes Codigo,
            // so callers must keep that order.
            this.StatusFCV = StatusFcv;
            this.DataHora = dataHora;
            this.Codigo = codigoUsuarioFiltro;
            this.CodigoUsuario = codigoUsuario;
        }

        public string Motoristas { get; set; }

        public string Terminais { get; set; }

        public string Linhas { get; set; }

        public string Veiculos { get; set; }

        public string Tabelas { get; set; }

        public string TiposAlarmes { get; set; }

        public string StatusFCV { get; set; }

        public string StatusAlarme { get; set; }

        /// <summary>
        /// Builds a new entity from the current property values, nulls included. Operacoes and
        /// LinhasUsuario are not copied.
        /// </summary>
        public Contexto.Veiculos.Entidades.FiltroUsuario ToFiltroUsuario()
        {
            return new Contexto.Veiculos.Entidades.FiltroUsuario
            {
                Codigo = this.Codigo,
                CodigoUsuario = this.CodigoUsuario,
                Terminais = this.Terminais,
                Veiculos = this.Veiculos,
                Tabelas = this.Tabelas,
                Linhas = this.Linhas,
                LinhasOrigens = this.LinhasOrigens,
                StatusAlarme = this.StatusAlarme,
                StatusFcv = this.StatusFCV,
                TiposAlarmes = this.TiposAlarmes,
                DataHora = this.DataHora,
                Motoristas = this.Motoristas,
                EstadosFCVAtiva = this.EstadosFCVAtiva,
                EstadosFCVFinalizada = this.EstadosFCVFinalizada
            };
        }

        public DateTime DataHora { get; set; }

        public string LinhasOrigens { get; set; }

        public string Operacoes { get; set; }

        public string EstadosFCVAtiva { get; set; }

        public string EstadosFCVFinalizada { get; set; }

        public List<int> LinhasUsuario { get; set; }
    }
}
