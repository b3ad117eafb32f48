/*
 * Builds a user filter record from raw filter strings and converts it into a FiltroUsuario entity.
 * A vehicle filter takes precedence: when one is given, every other criterion except FCV status
 * and date is dropped.
 */
using System;
using System.Collections.Generic;
using Contexto.Operacao.Entidades;
using Dominio.Comum.ObjetoValor;
using InfraEstrutura;
namespace Dominio.Operacao.Especificacao.Comandos {
	public class FiltroUsuarioComando {

		/// <summary>
		/// Filled from codigoUsuarioFiltro, the filter's own code, while CodigoUsuario holds the
		/// user's.
		/// </summary>
		public int Codigo { get; set; }

		public int CodigoUsuario { get; set; }

		public FiltroUsuarioComando(int codigoUsuario, int codigoUsuarioFiltro, string Terminais, string Linhas, string LinhasOrigens, string Veiculos, List<ItemLista> Tabelas, string TiposAlarmes, string StatusFcv, string StatusAlarme, DateTime dataHora, string motoristas, string operacoes, string estadosFCVAtiva, string estadosFCVInativa, string estadosFCVFinalizada, string ordenacao) {
			// With vehicles set, Terminais, Linhas, Tabelas and the other criteria stay null
			// rather than empty.
			if (!string.IsNullOrWhiteSpace(Veiculos)) {
				this.Veiculos = Veiculos;
			}
			else {
				this.Terminais = Terminais;
				this.Linhas = Linhas;
				this.LinhasOrigens = LinhasOrigens;
				this.Operacoes = operacoes;
				this.TiposAlarmes = TiposAlarmes;
				this.StatusAlarme = StatusAlarme;
				this.Motoristas = motoristas;
				this.EstadosFCVAtiva = estadosFCVAtiva;
				this.EstadosFCVInativa = estadosFCVInativa;
				this.EstadosFCVFinalizada = estadosFCVFinalizada;
				this.Ordenacao = ordenacao;
				// Tabelas is stored as JSON text via ToJson; a null or empty list becomes an empty
				// string.
				if (Tabelas != null && Tabelas.Count > 0)
					this.Tabelas = Tabelas.ToJson();
				else
					this.Tabelas = string.Empty;
			}
			// These four are set on both branches.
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
		public string Ordenacao { get; set; }

		/// <summary>
		/// Copies field by field; Operacoes and LinhasUsuario are not passed on.
		/// </summary>
		public FiltroUsuario ToFiltroUsuario() {
			return new FiltroUsuario() {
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
				EstadosFCVInativa = this.EstadosFCVInativa,
				EstadosFCVFinalizada = this.EstadosFCVFinalizada,
				Ordenacao = this.Ordenacao
			};
		}

		public DateTime DataHora { get; set; }

		public string LinhasOrigens { get; set; }

		public string Operacoes { get; set; }

		public string EstadosFCVAtiva { get; set; }

		public string EstadosFCVInativa { get; set; }

		public string EstadosFCVFinalizada { get; set; }

		/// <summary>
		/// No constructor path assigns this, so it stays null until set from outside.
		/// </summary>
		public List<int> LinhasUsuario { get; set; }
	}
}
