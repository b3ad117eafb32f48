/*
 * Serializable VeiculoAlarme subtype that ContainerEventos carries as alarm updates.
 */
using System;
using Contexto.Operacao.Entidades;
using InfraEstrutura.Geral;

namespace Dominio.Operacao.ObjetoValor.Eventos
{
    [Serializable]
    public class AlarmeAtualizacao : VeiculoAlarme
    {
    }
}
