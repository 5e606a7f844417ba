/*
 * The admin form for creating or editing a product. Name and price are required, the description
 * gets a multiline editor, the photo arrives as an uploaded file, and Categories fills the
 * category list.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Web;
using System.Web.Mvc;

namespace WebStore.Web.App.Models.Admin
{
    public class EditProductModel
    {
        [Required]
        public string Name { get; set; }

        [DataType(DataType.MultilineText)]
        public string Description { get; set; }

        [Required]
        public decimal Price { get; set; }

        // Chosen from Categories, so the editor leaves it out.
        [ScaffoldColumn(false)]
        public int CategoryId { get; set; }

        public HttpPostedFileBase Photo { get; set; }

        public IEnumerable<SelectListItem> Categories { get; set; }
    }
}
