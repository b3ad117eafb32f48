/*
 * Input for storing an alarm video. All four members are Required, and Data is nullable, so a
 * missing date fails validation.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Dominio.Veiculos.Comandos
{
    public class VeiculoAlarmeVideoComando
    {
        [Required]
        public string CodigoVeiculo { get; set; }
        [Required]
        public DateTime? Data { get; set; }
        [Required]
        public string Url { get; set; }
        [Required]
        public string Token { get; set; }
    }
}
