/*
 * A plain holder of an id, subscriber number, title and active flag, with no checks in its
 * setters.
 */
using System;

namespace BrileVo.Common.InfoO
{
    public class CustomerDebit
    {
        private int id;
        private String subscriberNum;
        private String title;
        private bool isActive;
        public int ID { get { return id; } set { id = value; } }
        public String SubscriberNum { get { return subscriberNum; } set { subscriberNum = value; } }
        public String Title { get { return title; } set { title = value; } }
        public bool IsActive { get { return isActive; } set { isActive = value; } }
    }
}
