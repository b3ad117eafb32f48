/*
 * Wraps the edited LinhaTabela passed as the FCV to save.
 */
using Contexto.Operacao.Entidades;
namespace Dominio.Operacao.Especificacao.Comandos {
	public class SalvarEdicaoFCVComando {
		public LinhaTabela Fcv { get; set; }
		public SalvarEdicaoFCVComando(LinhaTabela fcv) => Fcv = fcv;
	}
}
