/*
 * Two page-of-results shapes. Each holds one page's items and the overall TotalCount, and each
 * offers a next-page request body.
 */
using System;
using System.Collections.Generic;

namespace Telverel.Activate.Service.AMS360.Models.EMS
{

public class PagingPostResponse<TResponse, TRequest>
    {
        public IList<TResponse> Response { get; set; }
        /// <summary>
        /// SearchCustomers posts this object back unchanged to fetch the following page.
        /// </summary>
        public PagingRequest<TRequest> NextPageRequestBody { get; set; }
        public long TotalCount { get; set; }
    }

public class PagingPostResponse<TResponse>
    {
        public IList<TResponse> Response { get; set; }        
        public Uri NextPageLink { get; set; }
        public PagingRequest NextPageRequestBody { get; set; }
        public long TotalCount { get; set; }
    }

}
