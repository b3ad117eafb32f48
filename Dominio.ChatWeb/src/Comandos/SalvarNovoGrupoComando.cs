/*
 * Command payload holding one GrupoChat; the parameterless constructor leaves Grupo null until it
 * is set through the property.
 */
using InfraEstrutura.Geral;
using Contexto.ChatWeb.Entidades;

namespace Dominio.ChatWeb.Comandos
{
    public class SalvarNovoGrupoComando : Comando
    {
        public GrupoChat Grupo { get; set; }

        public SalvarNovoGrupoComando()
        {
        }

        public SalvarNovoGrupoComando(GrupoChat grupo)
        {
            Grupo = grupo;
        }
    }
}
