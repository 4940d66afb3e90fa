/*
 * Builds the products request. The customer type is always sent, while categories, product lists
 * and the post product number are added only when provided.
 */
using System.Collections.Generic;
using System.Linq;

namespace Quanotra.SwissPost.WebStamp
{
	public class ProductsRequest
	{
		public CustomerType CustomerType { get; set; }

		public IEnumerable<int> Categories { get; set; }

		public IEnumerable<int> ProductList { get; set; }

		public int PostProductNumber
		{
			get { return this.postProductNumber; }
			set
			{
				this.postProductNumber = value;
				this.postProductNumberSpecified = true;
			}
		}
		bool postProductNumberSpecified;
		int postProductNumber;

		public SwissPostWebStamp.get_products_request ToServiceProductRequest()
		{
			var request = new SwissPostWebStamp.get_products_request();

			request.customer_type = this.CustomerType.ToServiceCustomerType();

			if (this.Categories != null)
			{
				request.categories = this.Categories.ToArray();
			}

			if (this.ProductList != null)
			{
				request.product_lists = this.ProductList.ToArray();
			}

			// The setter raises this flag, so assigning 0 still sends the number. Null Categories
			// or ProductList leave those request fields untouched.
			if (this.postProductNumberSpecified)
			{
				request.post_product_number = this.PostProductNumber;
				request.post_product_numberSpecified = true;
			}

			return request;
		}
	}
}
