/*
 * Carries the realized-sector codes and the Pacman entries to save for them. The constructor
 * stores both lists as passed.
 */
using Dominio.Setores.ObjetoValor;
using InfraEstrutura.Geral;
using System;
using System.Collections.Generic;

namespace Dominio.Setores.Especificacao.Comandos
{
    public class SalvarEdicaoPacmansComando : Comando
    {
        public SalvarEdicaoPacmansComando(List<Int32> setoresRealizados, List<Pacman> pacmans)
        {
            SetoresRealizados = setoresRealizados;
            Pacmans = pacmans;
        }

        public List<Int32> SetoresRealizados { get; set; }

        public List<Pacman> Pacmans { get; set; }
    }
}
