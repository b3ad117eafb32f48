/*
 * Adds group details to the last-message data inherited from UltimaMsg: group code and name, the
 * creating user, the start moment, the member list and a status-display flag. DescricaoDataInicio
 * turns DataInicio into a ready-made label.
 */
using System;
using System.Collections.Generic;
using Contexto.ChatWeb.Entidades;

namespace Dominio.ChatWeb.ObjetoValor
{
    public class Grupo : UltimaMsg
    {        
        public string Codigo { get; set; }
        public string Nome { get; set; }        
        public int CodigoUsuario { get; set; }
        public string NomeUsuario { get; set; }
        public DateTime DataInicio { get; set; }
        public string DescricaoDataInicio {
            get {
                // Only the date part is compared with the local clock, so a group started today at
                // 09:05 reads "Criado hoje às 09:05", and an earlier one gets its dd/MM/yyyy date
                // before the time.
                if (DataInicio.Date == DateTime.Now.Date)
                    return "Criado hoje às " + String.Format("{0:HH:mm}", DataInicio);
                else
                    return "Criado " + String.Format("{0:dd/MM/yyyy}", DataInicio) + " às " + String.Format("{0:HH:mm}", DataInicio);
            }            
        }
        public List<IntegrantesGrupo> Motoristas { get; set; }
        public bool ExibirStatus { get; set; }
       
    }

}
