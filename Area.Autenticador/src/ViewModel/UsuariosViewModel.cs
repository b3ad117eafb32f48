/*
 * Converts authenticator users into UsuarioAutenticadorOV objects with AutoMapper. It wraps them
 * with the fixed template, Knockout view model, module id and title used by the user list page.
 */
using Area.Comum.Enumeradores;
using Area.Comum.MetodosExtensao;
using Aplicacao.Geral;
using AutoMapper;
using Contexto.Comum.Entidades;
using Dominio.Autenticador.ObjetoValor;
using System.Collections.Generic;


namespace Area.Autenticador.ViewModel
{
    public class UsuariosViewModel
    {
        /// <summary>
        /// Mapper is AutoMapper's static API, so each construction registers the map again in the
        /// configuration shared by every instance.
        /// </summary>
        public UsuariosViewModel(IEnumerable<UsuarioAutenticador> data)
        {
            // The map is registered before mapping. When data is null, Data is left null.
            Mapper.CreateMap<UsuarioAutenticador, UsuarioAutenticadorOV>();

            if (data != null)
                Data = data.MapearListaPara<UsuarioAutenticadorOV>();
        }

        public string Template { get { return "listagem-usuarios-tpl"; } }

        public string ViewModelKnockout { get { return "ListaUsuariosViewModel"; } }

        public string ModuloId { get { return IdentificadoresModulos.ListaUsuariosViewModel.GetDescricao(); } }

        public string Titulo { get { return "Usuarios"; } }

        /// <summary>
        /// The public setter lets a caller set Data after the constructor left it null.
        /// </summary>
        public IEnumerable<UsuarioAutenticadorOV> Data { get; set; }
    }
}
