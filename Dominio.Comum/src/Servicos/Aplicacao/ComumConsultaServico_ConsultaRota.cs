/*
 * More query methods of the same partial service: address and city geocoding, locality search,
 * drivers by company, user access level, company map settings and route lookup. Each method except
 * BuscarRota sends its arguments as string parameters on a GET. BuscarRota posts its list of
 * points as the request body.
 */
using Contexto.Comum.Entidades;
using Dominio.Comum.ObjetoValor;
using InfraEstrutura.Util;
using System.Collections.Generic;

namespace Dominio.Comum.Servicos.Aplicacao
{
    public partial class ComumConsultaServico
    {
        public Endereco PesquisarEndereco(string endereco)
        {
            Dictionary<string, string> parms = new Dictionary<string, string>();

            // The address text is passed to the client unchanged.
            parms["endereco"] = endereco;

            return _client.GetObject<Endereco>("Comum/Consulta/ConsultaGeocode", parms);
        }



        public Endereco BuscarCidade(string cidade)
        {
            Dictionary<string, string> parms = new Dictionary<string, string>();

            // The city name is passed unchanged, and one Endereco is returned.
            parms["cidade"] = cidade;

            return _client.GetObject<Endereco>("Comum/Consulta/BuscarCidade", parms);
        }

        public IEnumerable<MotoristaCache> CarregarMotoristas(int codigoEmpresa)
        {
            var parametros = new Dictionary<string, string>();

            // The company code is sent as text, and the result is deserialised as a driver list.
            parametros["codigoEmpresa"] = codigoEmpresa.ToString();

            return _client.GetListaObjeto<MotoristaCache>("Comum/Consulta/CarregarMotoristas", parametros);
        }

        public object BuscarRota(List<Posicao> pontos)
        {
            // The point list is sent as the POST body and the reply comes back as an untyped
            // object, so callers must interpret its shape.
            return _client.PostObject<object, List<Posicao>>("Comum/Consulta/BuscarRota", pontos);
        }

        public IEnumerable<Endereco> ConsultaLocalidade(string endereco)
        {
            var parms = new Dictionary<string, string>();

            parms["endereco"] = endereco;

            // Unlike PesquisarEndereco, this returns a list of candidate addresses.
            return _client.GetListaObjeto<Endereco>("Comum/Consulta/ConsultaLocalidade", parms);
        }

        public int GetNivelAcesso(int CodigoUsuario)
        {
            Dictionary<string, string> parms = new Dictionary<string, string>();

            parms["codigoUsuario"] = CodigoUsuario.ToString();
            // Starts at 0 and is overwritten by the service reply on the next line.
            int acessoUsuario = new int();
            acessoUsuario = _client.GetObject<int>("Comum/Consulta/GetNivelAcesso", parms);
            return acessoUsuario;
        }

        public EmpresaMapa CarregarEmpresaMapa(int codigoEmpresa)
        {
            Dictionary<string, string> parametros = new Dictionary<string, string>();

            parametros["codigoEmpresa"] = codigoEmpresa.ToString();

            // The company code is sent as text, and one EmpresaMapa is returned.
            return _client.GetObject<EmpresaMapa>("Comum/Consulta/CarregarEmpresaMapa", parametros);
        }
    }
}
