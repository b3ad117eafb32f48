/*
 * Command payload holding one IntegrantesGrupo entity, which its handler removes; the
 * parameterless constructor leaves _integrante null until the property is set.
 */
using Contexto.ChatWeb.Entidades;
using InfraEstrutura.Geral;

namespace Dominio.ChatWeb.Comandos
{
    public class ExcluirIntegranteGrupoComando : Comando
    {
        public IntegrantesGrupo _integrante { get; set; }

        public ExcluirIntegranteGrupoComando()
        {
        }

        public ExcluirIntegranteGrupoComando(IntegrantesGrupo integrante)
        {
            _integrante = integrante;
        }
    }
}
