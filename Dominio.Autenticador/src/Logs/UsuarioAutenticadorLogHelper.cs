using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Contexto.Comum.Entidades;
using Contexto.Comum.Enumeradores;
using InfraEstrutura.Utils;
using Dominio.Autenticador.Contratos.Aplicacao;

namespace Dominio.Autenticador.Logs
{
    public class UsuarioAutenticadorLogHelper
    {
        /// <summary>
        /// Retorna um objeto do tipo log adequado para gravação com os dados do objeto usuario passado como parâmetro. 
        /// </summary>
        /// <param name="usuario">Usuario onde os dados devem ser extraídos</param>
        /// <param name="codigoUsuarioResponsavel">Codigo do usuário logado</param>
        /// <returns>Log pronto para gravação</returns>
        public static UsuarioAutenticadorLog PrepararLog(UsuarioAutenticador usuario, int codigoUsuarioResponsavel, string ip, string host, OperacaoUsuarioLog operacao, IAutenticadorConsultaServico _autenticadorConsulta = null)
        {
            // An edit log needs the stored user to diff against, so the query service is required
            // only for Alteracao.
            if (operacao == OperacaoUsuarioLog.Alteracao && _autenticadorConsulta == null)
                throw new InvalidOperationException("É necessário uma instância de \"IAutenticadorConsultaServico\" para registrar um log de edição.");
            switch (operacao)
            {
                case OperacaoUsuarioLog.Alteracao:
                    var usuarioAntigo = _autenticadorConsulta.CarregarUsuario(usuario.Codigo);
                    // A stored null email is written as "nulo" in the header line below.
                    if (usuarioAntigo.Email == null)
                        usuarioAntigo.Email = "nulo";
                    List<PropertyDiff> diferencas = PropertyDiff.GetList(usuarioAntigo, usuario);

                    // The content always starts with the stored name, login and email, then one
                    // "field: old -> new;" entry per changed property.
                    StringBuilder sb = new StringBuilder();
                    sb.Append(string.Format("Nome: {0};Login: {1}; Email:{2};", usuarioAntigo.Nome, usuarioAntigo.Login, usuarioAntigo.Email));
                    foreach (PropertyDiff quebra in diferencas)
                    {
                        // The password is never written to the log, even when it changed.
                        if (quebra.Property.Name == "Senha")
                            continue;
                        sb.Append(string.Format("{0}: {1} -> {2};", quebra.Property.Name, quebra.Value1.ToString(), quebra.Value2.ToString()));
                    }
                    var aplicativos = _autenticadorConsulta.CarregarAplicativos();
                    List<int> listaCodigosAplicativosOriginal = usuarioAntigo.UsuarioAplicativos.Select(x => x.CodigoAplicativo).ToList();
                    // For edits the user passed in must be a UsuarioAutenticadorOV; any other type
                    // throws InvalidCastException here.
                    List<int> listaCodigosAplicativosUsuario = ((ObjetoValor.UsuarioAutenticadorOV)usuario).Aplicativos;
                    // Null code lists count as empty, so every code on the other side shows up as
                    // added or removed.
                    if (listaCodigosAplicativosOriginal == null)
                        listaCodigosAplicativosOriginal = new List<int>();
                    if (listaCodigosAplicativosUsuario == null)
                        listaCodigosAplicativosUsuario = new List<int>();

                    // Stored codes missing from the new list are removals, and new codes missing
                    // from the stored list are additions. For example, stored {1,2,3} and new
                    // {2,4} give "removed" for 1 and 3 and "added" for 4.
                    foreach (int item in listaCodigosAplicativosOriginal.Except(listaCodigosAplicativosUsuario))
                    {
                        // SingleOrDefault throws if two applications share a code. Codes with no
                        // matching application are skipped and not logged.
                        var aplicativo = aplicativos.SingleOrDefault(x => x.Codigo == item);
                        if (aplicativo == null) continue;//chance de ter assimilado outro aplicativo e os ids mudaram.
                        sb.Append("Permissão removida: " + aplicativo.Nome + ";");
                    }
                    foreach (int item in listaCodigosAplicativosUsuario.Except(listaCodigosAplicativosOriginal))
                    {
                        var aplicativo = aplicativos.SingleOrDefault(x => x.Codigo == item);
                        if (aplicativo == null) continue;//chance de ter assimilado outro aplicativo e os ids mudaram.
                        sb.Append("Permissão adicionada: " + aplicativo.Nome + ";");
                    }

                    // CodigoUsuarioAutenticador holds the responsible logged-in user, not the
                    // edited one.
                    return new UsuarioAutenticadorLog()
                    {
                        Datahora = DateTime.Now,
                        OperacaoUsuarioLog = OperacaoUsuarioLog.Alteracao,
                        CodigoUsuarioAutenticador = codigoUsuarioResponsavel,
                        IP = ip,
                        Host = host,
                        Conteudo = sb.ToString(),
                    };
                // Other operations log only the name and login of the user passed in.
                default:
                    return new UsuarioAutenticadorLog()
                    {
                        Datahora = DateTime.Now,
                        OperacaoUsuarioLog = operacao,
                        CodigoUsuarioAutenticador = codigoUsuarioResponsavel,
                        IP = ip,
                        Host = host,
                        Conteudo = string.Format("Nome: {0};Login: {1};", usuario.Nome, usuario.Login, usuario.Email),
                    };
            }
        }
    }
}
