/*
 * Maps OperacaoTecnologia to OPERACOES_TECNOLOGIA in the Firebird schema, where each row pairs an
 * operation code with a technology code.
 */
using Contexto.Setores.Entidades;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;

namespace Contexto.Setores.Mapping
{
    public class OperacoesTecnologiasMap : EntityTypeConfiguration<OperacaoTecnologia>
    {
        /// <summary>
        /// Codigo uses DatabaseGeneratedOption.None, so the application must assign a unique key
        /// before insert, and Entity Framework sends that value unchanged.
        /// </summary>
        public OperacoesTecnologiasMap()
         {
            // Primary Key 
            this.HasKey(t => t.Codigo);

            // Properties 
            this.Property(t => t.Codigo).HasDatabaseGeneratedOption(DatabaseGeneratedOption.None);


            // Table & Column Mappings
            this.ToTable("OPERACOES_TECNOLOGIA", "Firebird");
            this.Property(t => t.Codigo).HasColumnName("CODIGO");
            this.Property(t => t.CodigoOperacoes).HasColumnName("CODIGOOPERACOES");
            this.Property(t => t.CodigoTecnologia).HasColumnName("CODIGOTECNOLOGIA");
        }
    }
}
