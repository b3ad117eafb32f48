/*
 * Command object that carries one GrupoChat whose edited data is to be saved, either set through
 * the constructor or assigned later.
 */
using Contexto.ChatWeb.Entidades;
using InfraEstrutura.Geral;

namespace Dominio.ChatWeb.Comandos
{
    public class SalvarAlteracoesGrupoComando : Comando
    {
        public GrupoChat Grupo { get; set; }

        public SalvarAlteracoesGrupoComando() { }
        public SalvarAlteracoesGrupoComando(GrupoChat grupo)
        {
            Grupo = grupo;
        }
    }
}
