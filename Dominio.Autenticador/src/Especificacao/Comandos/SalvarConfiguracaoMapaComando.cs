/*
 * Carries an EMapType value, a key string and a company code; the chaveMapa argument lands in the
 * property Chave.
 */
using InfraEstrutura.Geral;
using Dominio.Comum.Enumeradores;

namespace Dominio.Autenticador.Especificacao.Comandos
{
    public class SalvarConfiguracaoMapaComando : Comando
    {
        public SalvarConfiguracaoMapaComando(Dominio.Comum.Enumeradores.EMapType mapa, string chaveMapa, int codigoEmpresa)
        {
            Mapa = mapa;
            Chave = chaveMapa;
            CodigoEmpresa = codigoEmpresa;
        }

        public Dominio.Comum.Enumeradores.EMapType Mapa { get; set; }

        public string Chave { get; set; }

        public int CodigoEmpresa { get; set; }
    }
}
