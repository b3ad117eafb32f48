using Area.Comum.Enumeradores;
using Area.Comum.MetodosExtensao;
using Aplicacao.Geral;
using AutoMapper;
using Contexto.Comum.Entidades;
using Dominio.Autenticador.ObjetoValor;
using System.Collections.Generic;
using System.Linq;

namespace Area.Autenticador.ViewModel {
    public class UsuarioAplicativosViewModel {
        /// <summary>
        /// Every constructor chains here, so the AutoMapper map from AplicativoDalnolia to
        /// AplicativoDalnoliaOV is created before any list is converted.
        /// </summary>
        public UsuarioAplicativosViewModel() {
            Mapper.CreateMap<AplicativoDalnolia, AplicativoDalnoliaOV>();
        }

        public UsuarioAplicativosViewModel(IEnumerable<AplicativoDalnolia> listaAplicativos)
            : this() {

            ConverteParaListaAplicativosOV(listaAplicativos);
        }

        /// <summary>
        /// usuario, its UsuarioAplicativos and listaAplicativos must all be non-null.
        /// </summary>
        public UsuarioAplicativosViewModel(UsuarioAutenticador usuario, IEnumerable<AplicativoDalnolia> listaAplicativos)
            : this() {

            Codigo = usuario.Codigo;

            TodosAplicativos = listaAplicativos.MapearListaPara<AplicativoDalnoliaOV>().ToList();

            AplicativosUsuario = usuario.UsuarioAplicativos.Select(a => a.CodigoAplicativo.ToString()).ToList();

            ConverteParaListaAplicativosOV(TodosAplicativos);

            SetaAplicativosUsuarios(usuario);


            Nome = usuario.Nome;
            Senha = usuario.Senha;
            Supervisor = usuario.Supervisor;
            Gestor = usuario.Gestor;
			Login = usuario.Login;
			Email = usuario.Email;
        }
        public int Codigo { get; set; }

        public string Nome { get; set; }

        public string Senha { get; set; }

        public string Supervisor { get; set; }

        public string Gestor { get; set; }

        public List<string> AplicativosUsuario { get; set; }

		public string Login { get; set; }

		public string Email { get; set; }

        public IEnumerable<AplicativoDalnoliaOV> TodosAplicativos { get; set; }

        private void ConverteParaListaAplicativosOV(IEnumerable<AplicativoDalnolia> lista) {
            var novaLista = lista.MapearListaPara<AplicativoDalnoliaOV>().ToList();

            foreach (var aplicativo in novaLista) {
                var listaImportados = aplicativo.AplicativosImportados.MapearListaPara<AplicativoDalnoliaOV>().ToList();

                aplicativo.AplicativosImportadosOV = listaImportados;
            }

            TodosAplicativos = novaLista;
        }

        /// <summary>
        /// Each entry the user is also linked to is selected outright if its Autenticador is not
        /// "T" or it has no imported applications. For a "T" entry with imports, each import the
        /// user holds is selected inside AplicativosImportadosOV. The entry itself is selected only
        /// when the user holds as many imports as it has. For example, entry 10 with imports 11 and
        /// 12 and a user holding 10 and 11 selects only 11, while a user holding 10, 11 and 12
        /// selects all three.
        /// </summary>
        private void SetaAplicativosUsuarios(UsuarioAutenticador usuario) {
            var novaLista = usuario.UsuarioAplicativos.Select(a => a.AplicativoDalnolia).ToList();

            foreach (var app in TodosAplicativos) {
                foreach (var i in novaLista) {
                    if (app.Codigo != i.Codigo) 
						continue;

                    if (app.Autenticador == "T") {
                        if (app.AplicativosImportadosOV != null && app.AplicativosImportadosOV.Count > 0) {
                            var importadosUsuario = novaLista.Where(a => a.CodigoAutenticadorImportacao == app.Codigo).ToList();

                            var importadosAplicativo = app.AplicativosImportadosOV.Where(f => f.CodigoAutenticadorImportacao == app.Codigo).ToList();

                            if (importadosUsuario.Count() == importadosAplicativo.Count()) {
                                app.AplicativoUsuarioSelecionado = true;
                            }

                            foreach (var appImp in importadosUsuario) {
                                // Value cannot be null here, since the filter above kept only
                                // imports whose CodigoAutenticadorImportacao equals app.Codigo.
                                var aplicativoPai = TodosAplicativos.FirstOrDefault(p => p.Codigo == appImp.CodigoAutenticadorImportacao.Value);
                                var appFilho = aplicativoPai.AplicativosImportadosOV.Where(f => f.Codigo == appImp.Codigo).FirstOrDefault();
                                appFilho.AplicativoUsuarioSelecionado = true;
                            }
                        }
                        else {
                            app.AplicativoUsuarioSelecionado = true;
                        }
                    }
                    else {
                        app.AplicativoUsuarioSelecionado = true;
                    }
                }
            }
        }


    }
}
