/*
 * Maps Projeto to the PROJETOS table in the Firebird schema: identity key Codigo plus line, table
 * and journey identifiers, Apagado and Atualizado values, a creation date-time and a company code.
 * It declares no relationships itself; its ProjetosLinhas collection is configured from
 * ProjetosLinhasMap.
 */
using Contexto.Operacao.Entidades;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;

namespace Contexto.Operacao.Mapping
{
    public class ProjetosMap : EntityTypeConfiguration<Projeto>
    {
        public ProjetosMap()
        {
            // Primary Key
            this.HasKey(t => t.Codigo);
            // Identity means the database assigns Codigo on insert, and ProjetoLinha rows refer to
            // it through CodigoProjeto.
            this.Property(t => t.Codigo).HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            // Table & Column Mappings
            this.ToTable("PROJETOS", "Firebird");
            this.Property(t => t.Codigo).HasColumnName("CODIGO");            
            this.Property(t => t.IdentificadorLinha).HasColumnName("IDENTIFICADOR_LINHA");            
            this.Property(t => t.IdentificadorTabela).HasColumnName("IDENTIFICADOR_TABELA");            
            this.Property(t => t.IdentificadorJornada).HasColumnName("IDENTIFICADOR_JORNADA");            
            this.Property(t => t.Apagado).HasColumnName("APAGADO");            
            this.Property(t => t.Atualizado).HasColumnName("ATUALIZADO");            
            this.Property(t => t.DataHoraCriacao).HasColumnName("DATA_HORA_CRIACAO");            
            this.Property(t => t.CodigoEmpresa).HasColumnName("CODIGO_EMPRESA");
        }
    }
}
