/*
 * Command carrying only the code of the RD model to remove.
 */
using InfraEstrutura.Geral;
using InfraEstrutura.Geral.CQRS.Comando;
using System.Linq.Expressions;

namespace Dominio.EditorRD.Especificacao.Comandos
{
    public class RemoverModeloRDComando : Comando
    {
        public int CodigoModelo { get; set; }
    }
}
