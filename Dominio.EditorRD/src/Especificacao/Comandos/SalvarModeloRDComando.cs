/*
 * Command wrapping a ModeloRDEdicao to save; the constructor stores the edited model and exposes
 * it through a settable property.
 */
using Dominio.EditorRD.ObjetoValor;
using InfraEstrutura.Geral;
using InfraEstrutura.Geral.CQRS.Comando;
using System.Linq.Expressions;

namespace Dominio.EditorRD.Especificacao.Comandos
{
    public class SalvarModeloRDComando : Comando
    {
        public ModeloRDEdicao ModeloRDEdicao { get; set; }
        public SalvarModeloRDComando (ModeloRDEdicao modeloRDEdicao)
        {
            ModeloRDEdicao = modeloRDEdicao;
        }
    }
}
