/*
 * Entity Framework 6 configuration that maps SetorRotaTrechoTemp onto the ROTAS_TRECHOS_TMP table
 * in the Firebird schema, names a column for each property, and requires every temporary segment
 * to have a parent SetorRotaTemp. The constructor does all the configuration, so the mapping takes
 * effect when an instance is added to a model's configurations. Column names must match the
 * database exactly, or queries fail at runtime.
 */
using System.Data.Entity.ModelConfiguration;
using Contexto.EditorRotas.Entidades;
using System.ComponentModel.DataAnnotations.Schema;

namespace Contexto.EditorRotas.Mapping
{
    public class SetorRotaTrechoTempMap : EntityTypeConfiguration<SetorRotaTrechoTemp>
    {
        public SetorRotaTrechoTempMap()
        {
            // Primary Key
            HasKey(t => t.Codigo);

            // Codigo is an identity column, so the database assigns it on insert and any value set
            // before saving is not sent.
            Property(t => t.Codigo)
               .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity); 

            // Table & Column Mappings
            ToTable("ROTAS_TRECHOS_TMP", "Firebird");
            Property(t => t.Codigo).HasColumnName("CODIGO");
            // The property CodigoRota is stored in CODIGO_ROTA_TMP, which is the key of the
            // temporary route.
            Property(t => t.CodigoRota).HasColumnName("CODIGO_ROTA_TMP");    
            Property(t => t.PossuiGeocode).HasColumnName("POSSUI_GEOCODE");
            Property(t => t.Sequencia).HasColumnName("SEQUENCIA");
            Property(t => t.Distancia).HasColumnName("DISTANCIA");
            Property(t => t.Instrucao).HasColumnName("INSTRUCAO");
            Property(t => t.PacmanAtivo).HasColumnName("PACMAN_ATIVO");            
            Property(t => t.PtFim).HasColumnName("PT_FIM");
            Property(t => t.PtInicio).HasColumnName("PT_INICIO");
            Property(t => t.Rua).HasColumnName("RUA");
            Property(t => t.Tipo).HasColumnName("TIPO");
            Property(t => t.TransversalFim).HasColumnName("TRANSVERSAL_FIM");
            Property(t => t.TransversalInicio).HasColumnName("TRANSVERSAL_INICIO");
            Property(t => t.CodigoImagem).HasColumnName("CODIGO_IMAGEM");
            Property(t => t.DentroSetor).HasColumnName("DENTRO_SETOR");
            Property(t => t.CodigoInstrucao).HasColumnName("CODIGO_INSTRUCAO");

            // This is a required relationship: each segment needs a SetorRotaTemp, joined on
            // CodigoRota, and that route's SetorRotaTrechoTemp collection lists the segment.
            HasRequired(t => t.SetorRotaTemp).WithMany(t => t.SetorRotaTrechoTemp).HasForeignKey(t => t.CodigoRota);
        }
    }
}
